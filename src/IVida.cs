/// <summary>
/// Lo que puede recibir daño
/// </summary>
public interface IVida
{
    void PerderVida(int _Valor);
}
