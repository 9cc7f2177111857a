using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Clase base para los ataques
/// </summary>
public abstract class Ataque : MonoBehaviour
{
    [field: SerializeField, Tooltip("El tipo de ataque que se va a realizar")]
    public TipoAtaque TipoAtaque { get; set; }

    /// <summary>
    /// El ataque que se va a realizar
    /// </summary>
    public abstract void Atacar();

    protected Coroutine ComenzarAtaquesCoroutine { get; set; }

    [Header("Eventos animacion")]
    [Space(10)]
    public UnityEvent IniciarAtaque;
    public UnityEvent FinalizarAtaque;

    /// <summary>
    /// Comienza el ataque
    /// </summary>
    public virtual void ComenzarAtaque()
    {
        // Fires on every call, while ??= stops repeated calls from starting a second loop.
        IniciarAtaque?.Invoke();

        // Si no hay coroutina, se crea una
        ComenzarAtaquesCoroutine ??= StartCoroutine(ComenzarAtaques());
    }

    /// <summary>
    /// Detiene los ataques
    /// </summary>
    public virtual void TerminarAtaque()
    {
        // Si hay coroutina, se detiene
        if(ComenzarAtaquesCoroutine != null)
        {
            // Only raised while a loop is tracked, so a second call raises nothing.
            FinalizarAtaque?.Invoke();
            // Detenemos los ataques del tipo de ataque que se estaba realizando
            StopCoroutine(ComenzarAtaquesCoroutine);
            // Lets the next ComenzarAtaque start a new loop.
            ComenzarAtaquesCoroutine = null;
        }
    }

    /// <summary>
    /// Comienza a realizar los ataques
    /// </summary>
    public virtual System.Collections.IEnumerator ComenzarAtaques()
    {
        // Realiza el ataque

        Atacar();

        // Espera el tiempo entre ataques
        while (TipoAtaque.MultiAtaque)
        {
            // MultiAtaque is re-read after each attack, so clearing it mid-wait still allows one
            // more.
            yield return new WaitForSeconds(TipoAtaque.TiempoEntreAtaque);
            // Realiza el ataque
            Atacar();
        }
    }
}
