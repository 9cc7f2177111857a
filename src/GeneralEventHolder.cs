/*
 * Exposes a jugadorGolpeado event and creates an empty one in Start if the field is null.
 */
using UnityEngine;
using UnityEngine.Events;
public class GeneralEventHolder : MonoBehaviour
{
    public UnityEvent jugadorGolpeado;
    private void Start()
    {
        if (jugadorGolpeado == null)
        {
            jugadorGolpeado = new UnityEvent();
        }
    }
}
