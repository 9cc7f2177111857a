/// <summary>
/// Movimiento de la mosca
/// </summary>
public class RandomPatrol : Movimiento
{
}
