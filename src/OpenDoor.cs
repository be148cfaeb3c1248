/*
 * Fires the animator's open trigger every time a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    public Animator animator;
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            animator.SetTrigger("open");
        }
    }
}
