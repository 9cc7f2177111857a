/*
 * Gates the player's shot on the shared CambioEstado. A press starts the inherited attack only
 * from Ninguno or Mover while Disparando is false, then sets Disparar. A release ends the attack
 * and starts a cooldown that clears Disparando, so further presses are refused until it finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class AtaqueDisparoJugador : AtaqueDisparo
{
    private MovimientoJugador MovimientoJugador = null;
    private bool Disparando{ get; set; } = false;
    private Coroutine RefrescarAtaqueCoroutine { get; set; } = null;
    private CambioEstado EstadoJugador { get; set;}
    public void Start()
    {
        EstadoJugador = GetComponent<CambioEstado>();
        this.MovimientoJugador = GetComponent<MovimientoJugador>();
    }
    public override void ComenzarAtaque()
    {
        if (Disparando == false)
        {
            if (EstadoJugador.Checar(Estado.Ninguno) || EstadoJugador.Checar(Estado.Mover))
            {
                Disparando = true;
                base.ComenzarAtaque();
                EstadoJugador.Cambiar(Estado.Disparar);
            }
        }
    }
    public override void TerminarAtaque()
    {
        if (Disparando)
        {
            base.TerminarAtaque();

            // Checking the handle keeps only one cooldown running at a time.
            if (RefrescarAtaqueCoroutine == null)
                RefrescarAtaqueCoroutine = StartCoroutine(RefrescarAtaque());

            // A release during a strike leaves the strike's state.
            if (EstadoJugador.Checar(Estado.Ninguno) || EstadoJugador.Checar(Estado.Disparar) || EstadoJugador.Checar(Estado.Mover))
            {
                EstadoJugador.Vaciar();
            }
        }
    }
    private IEnumerator RefrescarAtaque()
    {
        // With TiempoEntreAtaque 1, Disparando clears after 0.9 seconds.
        yield return new WaitForSeconds(this.TipoAtaque.TiempoEntreAtaque * 0.9f);
        Disparando = false;
        RefrescarAtaqueCoroutine = null;
    }
}
