/*
 * A base mover that, on every physics step, sets the Rigidbody2D velocity to the stored direction
 * times VelocidadMovimiento.
 */
using UnityEngine;
using UnityEngine.Events;

public class Movimiento : MonoBehaviour
{
    protected Vector2 Direccion;

    [Header("Configuraciones")]

    [field: SerializeField, Tooltip("La velocidad con la que se mueve el objeto")]
    protected float VelocidadMovimiento { get; set; }

    protected Rigidbody2D Rigidbody { get; set; }
    public virtual void Start()
    {
        Rigidbody = GetComponent<Rigidbody2D>();
    }
    public void FixedUpdate()
    {
        Mover();
    }
    /// <summary>
    /// Normalizing keeps the speed fixed: (3,4) becomes (0.6,0.8), and Vector2.zero stays zero,
    /// which stops the body.
    /// </summary>
    public virtual void AsignarDireccion(Vector2 _direccion)
    {
        Direccion = _direccion.normalized;
    }

    public virtual void Mover()
    {
        Rigidbody.linearVelocity = Direccion * VelocidadMovimiento;
    }

}
