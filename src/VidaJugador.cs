/*
 * Player health whose death raises onMuerte, skipping the call when the event is null.
 */
using UnityEngine;
using UnityEngine.Events;

public class VidaJugador : Vida
{
    public override void Morir()
    {
        onMuerte?.Invoke();
    }
}
