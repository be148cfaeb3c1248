/*
 * Plays the assigned audio two seconds after a Player-tagged collider enters the trigger; each new
 * entry calls PlayDelayed again and restarts the delayed start.
 */
using UnityEngine;

public class TriggerPlay : MonoBehaviour
{
    public AudioSource audioSource;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            audioSource.PlayDelayed(2);
        }
    }
}
