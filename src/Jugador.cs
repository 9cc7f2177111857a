/*
 * Routes Input System callbacks to the player's movement and attack components by phase: started
 * begins an action and canceled ends it. For movement, each performed callback also passes the
 * current input value on.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Jugador : MonoBehaviour
{
    public MovimientoJugador movimiento;
    [Header("Ataque")]
    public AtaqueDisparoJugador ataqueDisparo;
    public AtaqueGolpeJugador ataqueGolpe;

    //Control del movimiento
    public void OnMover(InputAction.CallbackContext context)
    {
        // The phases are checked separately, so each callback runs only the call that matches its
        // phase.
        if (context.started)
        {
            movimiento.IniciarMovimiento();
        }
        if (context.performed)
        {
            movimiento.DuranteMovimiento(context);
        }
        if (context.canceled)
        {
            movimiento.TerminarMovimiento();
        }
    }

    //Ataque diaparo
    public void OnDisparar(InputAction.CallbackContext context)
    {
        // Only started and canceled are handled here; the attack components decide from the shared
        // state whether a press counts.
        if (context.started)
        {
            ataqueDisparo.ComenzarAtaque();
        }
        if (context.canceled)
        {
            ataqueDisparo.TerminarAtaque();
        }
    }
    public void OnGolpear(InputAction.CallbackContext context)
    {

        if (context.started)
        {
            ataqueGolpe.ComenzarAtaque();
        }
        if (context.canceled)
        {
            ataqueGolpe.TerminarAtaque();
        }
    }
}
