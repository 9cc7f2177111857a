/*
 * Minion health that raises onMuerte on death and provides DestruirMinio to destroy a given
 * object.
 */
using UnityEngine;
using UnityEngine.Events;

public class VidaMinium : Vida
{
    public override void Morir()
    {
        onMuerte.Invoke();
    }
    public void DestruirMinio(GameObject target)
    {
        Destroy(target);
    }
}
