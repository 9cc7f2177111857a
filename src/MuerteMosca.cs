/*
 * Handles the fly's death: it removes the patrol, turret and collider components, sets the
 * animator's dead flag, and destroys the fly object after three seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class MuerteMosca : MonoBehaviour
{
    [SerializeField]
    private GameObject mosca;

    [SerializeField]
    private RandomPatrol randomPatrol;

    [SerializeField]
    private Torreta torreta;

    [SerializeField]
    private BoxCollider2D boxCollider2D;

    [SerializeField]
    private Animator animator;

    public void muerte()
    {
        Destroy(randomPatrol);
        Destroy(torreta);
        Destroy(boxCollider2D);
        animator.SetBool("dead", true);
        Destroy(mosca, 3);
    }
}
