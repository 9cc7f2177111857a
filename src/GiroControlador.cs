/*
 * Shows and hides the Giro hitbox by toggling its GameObject. Awake hides it, so it starts
 * inactive.
 */
using UnityEngine;

public class GiroControlador : MonoBehaviour
{
    [field: SerializeField]
    private Giro Giro{ get; set; }

    private void Awake()
    {
        OcultarGiro();
    }
    public void MostraGiro() => Giro.gameObject.SetActive(true);
    public void OcultarGiro() => Giro.gameObject.SetActive(false);
}
