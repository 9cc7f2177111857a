/*
 * Crab health whose death only invokes onMuerte, with no other handling.
 */
using UnityEngine;
using UnityEngine.Events;

public class VidaCangrejo : Vida
{
    public override void Morir()
    {
        onMuerte.Invoke();
    }
}
