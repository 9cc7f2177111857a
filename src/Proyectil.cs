/*
 * A projectile that must be set up through AsignarValores. That call sets the direction on its
 * Movimiento, replaces the serialized damage, starts the lifetime timer and plays the clip. Before
 * the call it has no direction and no timer. It is destroyed on its first IVida hit or after
 * DuracionProyectil seconds, whichever comes first.
 */
using System.Collections;
using UnityEngine;

public class Proyectil : MonoBehaviour
{
    public AudioClip clip;

    [field: SerializeField, Tooltip("El movimiento del objeto")]
    private Movimiento Movimiento{ get; set; }
    [field: SerializeField, Tooltip("El daño que hace el proyetil al impactar")]
    private int Daño{ get; set; }
    [field: SerializeField, Tooltip("El tiempo que dura la bala")]
    private float DuracionProyectil { get; set; }

    public void AsignarValores(int _Daño, Vector2 _Direccion)
    {
        this.Movimiento.AsignarDireccion(_Direccion);
        this.Daño = _Daño;
        StartCoroutine(DestruirPorTiempo());
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out IVida Vida))
        {
            Vida.PerderVida(Daño);
            // Colliders without IVida are ignored, and the projectile keeps flying.
            Destroy(this.gameObject);
        }
    }

    private IEnumerator DestruirPorTiempo()
    {
        yield return new WaitForSeconds(DuracionProyectil);
        Destroy(this.gameObject);
    }
}
