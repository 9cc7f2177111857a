using UnityEngine;
using UnityEngine.Events;

public abstract class Vida : MonoBehaviour, IVida
{
    [SerializeField]
    public UnityEvent onPerdidaDeVida, onMuerte;
    [SerializeField]
    public int puntosDeVida;


    //sobrescribir para lo que ocurra cuando muere
    public abstract void Morir();
    public void PerderVida(int _Valor)
    {
        // Once dead, further hits do nothing, so Morir runs only once.
        if (puntosDeVida <= 0) return;
        puntosDeVida -= _Valor;
        // Health is clamped at zero, so overkill never goes negative.
        puntosDeVida = Mathf.Max(puntosDeVida, 0);
        // The killing hit calls Morir instead of onPerdidaDeVida, so it never counts as a normal
        // loss.
        if (puntosDeVida <= 0)
        {
            Morir();
        }
        else
        {
            onPerdidaDeVida.Invoke();
        }
    }
}
