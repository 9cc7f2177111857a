/// <summary>
/// Disparo de la mosca
/// </summary>
public class Torreta : AtaqueDisparo
{
}
