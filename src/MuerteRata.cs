/*
 * Handles the rat's death: it looks up the chase, melee-attack and box-collider components on rata
 * and destroys them, sets the animator's dead flag, and destroys rata after three seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class MuerteRata : MonoBehaviour
{
    
    [SerializeField]
    private GameObject rata;
    [SerializeField]
    private Animator animator;

    public void muerte()
    {
        // These components are fetched from rata when muerte is called, not serialized in the
        // inspector.
        BasicChase basicChase = rata.GetComponent<BasicChase>();
        AtaqueMelee atack = rata.GetComponent<AtaqueMelee>();
        BoxCollider2D boxC = rata.GetComponent<BoxCollider2D>();

        Destroy(basicChase);
        Destroy(atack);
        Destroy(boxC);

        animator.SetBool("dead", true);
        Destroy(rata, 3);
    }
}
