/*
 * A trigger hitbox that applies the referenced melee attack's TipoAtaque damage to each IVida
 * collider that enters it.
 */
using UnityEngine;

public class Giro : MonoBehaviour
{
    [SerializeField] private AtaqueGolpeJugador Ataque;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out IVida Vida))
        {
            Vida.PerderVida(Ataque.TipoAtaque.Daño);
        }
    }
}
