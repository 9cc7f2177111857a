using UnityEngine;

/// <summary>
/// Clase que controla el ataque de disparo
/// </summary>
public class AtaqueDisparo : Ataque
{
    [field: SerializeField]
    private GameObject Proyectil { get; set; }

    private bool DireccionDerecha { get; set; } = true;

    /// <summary>
    /// Asigna la direccion de disparo
    /// </summary>
    public void AsignarDireccionDerecha(bool _Derecha)
    {
        DireccionDerecha = _Derecha;
    }

    public override void Atacar()
    {
        GameObject proyectil = Instantiate(Proyectil, gameObject.transform.position, Quaternion.identity);

        // The prefab must carry a Proyectil component; direction is passed here because spawn
        // rotation is always identity.
        proyectil.GetComponent<Proyectil>().AsignarValores(TipoAtaque.Daño, DireccionDerecha ? Vector2.right : Vector2.left);
    }
}
