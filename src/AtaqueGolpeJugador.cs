/*
 * Gates the player's melee strike on the shared CambioEstado. A press starts the inherited attack
 * only from Ninguno or Mover and sets Golpear. A release ends the attack and resets the state to
 * Ninguno from Ninguno, Golpear or Mover, so a Disparar state is left for the shot to clear.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class AtaqueGolpeJugador : AtaqueGolpe
{
    private MovimientoJugador MovimientoJugador = null;
    private CambioEstado EstadoJugador { get; set; }
    void Start()
    {
        EstadoJugador = GetComponent<CambioEstado>();
        this.MovimientoJugador = GetComponent<MovimientoJugador>();
    }
    public override void ComenzarAtaque()
    {
        if (EstadoJugador.Checar(Estado.Ninguno) || EstadoJugador.Checar(Estado.Mover))
        {
            base.ComenzarAtaque();
            EstadoJugador.Cambiar(Estado.Golpear);
        }
    }
    public override void TerminarAtaque()
    {
        // Unlike the shot, there is no cooldown flag.
        if (EstadoJugador.Checar(Estado.Ninguno) || EstadoJugador.Checar(Estado.Golpear) || EstadoJugador.Checar(Estado.Mover))
        {
            base.TerminarAtaque();
            EstadoJugador.Vaciar();
        }
    }
}
