/// <summary>
/// Los estados del jugador; Ninguno es el inicial
/// </summary>
public enum Estado
{
    Ninguno,
    Mover,
    Disparar,
    Golpear
}
