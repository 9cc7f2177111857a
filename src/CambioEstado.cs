/*
 * Holds one Estado value shared by the player's movement and attack components, which read it with
 * Checar and overwrite it with Cambiar or Vaciar.
 */
using UnityEngine;
using UnityEngine.Events;

public class CambioEstado : MonoBehaviour
{
    [field: SerializeField, Tooltip("Estado actual del objeto")]
    private Estado EstadoActual{ get; set; }
    public bool Checar(Estado _Estado) => EstadoActual == _Estado;
    public void Cambiar(Estado _Estado) => EstadoActual = _Estado;
    public void Vaciar() => EstadoActual = Estado.Ninguno;
}
