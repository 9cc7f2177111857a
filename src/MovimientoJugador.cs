/*
 * Player mover that works through the shared CambioEstado. A press enters Mover from Ninguno,
 * Mover, Disparar or Golpear, and overwrites an attack state when it does. While in Mover,
 * Disparar or Golpear, each input value sets the direction and raises VistaIzquierda or
 * VistaDerecha according to the sign of x. A release zeroes the direction. Start calls base.Start
 * first so the Rigidbody2D is fetched before Mover uses it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class MovimientoJugador : Movimiento
{
    [Header("Eventos")]
    [Space(10)]
    [Tooltip("Delegados que ocurre cuando el jugador apunta a la derecha")]
    public UnityEvent VistaDerecha;
    [Tooltip("Delegados que ocurre cuando el jugador apunta a la izquierda")]
    public UnityEvent VistaIzquierda;
    private CambioEstado EstadoJugador { get; set; }
    public override void Start()
    {
        base.Start();
        EstadoJugador = GetComponent<CambioEstado>();
    }
    public void IniciarMovimiento()
    {
        if (EstadoJugador.Checar(Estado.Ninguno) == true || EstadoJugador.Checar(Estado.Mover) == true || EstadoJugador.Checar(Estado.Disparar) == true || EstadoJugador.Checar(Estado.Golpear) == true)
        {
            EstadoJugador.Cambiar(Estado.Mover);
        }
    }
    public void DuranteMovimiento(InputAction.CallbackContext context)
    {
        // Input in Ninguno or any other state is ignored, so the direction keeps its previous
        // value.
        if (EstadoJugador.Checar(Estado.Mover) || EstadoJugador.Checar(Estado.Disparar) || EstadoJugador.Checar(Estado.Golpear))
        {
            AsignarDireccion(context.ReadValue<Vector2>());
            // An x of exactly 0, as with purely vertical input, raises neither event.
            if (context.ReadValue<Vector2>().x < 0)
            {
                VistaIzquierda?.Invoke();
            }
            else if (context.ReadValue<Vector2>().x > 0)
            {
                VistaDerecha?.Invoke();
            }
        }
    }
    public void TerminarMovimiento()
    {
        // Releasing movement always stops the body; during an attack the attack state stays.
        AsignarDireccion(Vector2.zero);
        if (EstadoJugador.Checar(Estado.Mover) || EstadoJugador.Checar(Estado.Ninguno))
        {
            EstadoJugador.Vaciar();
        }
    }
}
