/*
 * An asset holding an attack's damage, multi-attack flag and time between attacks, created from
 * the TipoAtaque/Informacion menu. TiempoEntreAtaque defaults to 1 second and MultiAtaque to
 * false.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TA_", menuName = "TipoAtaque/Informacion", order = 0)]
public class TipoAtaque : ScriptableObject
{
    [Header("Configuraciones")]
    [field: SerializeField, Tooltip("Daño del ataque")]
    public int Daño{ get; set; }
    [field: SerializeField, Tooltip("Multiataque")]
    public bool MultiAtaque { get; set; } = false;
    [field: SerializeField, Tooltip("Tiempo entre cada ataque")]
    public float TiempoEntreAtaque { get; set; } = 1;
}
