/// <summary>
/// Movimiento de la rata
/// </summary>
public class BasicChase : Movimiento
{
}
