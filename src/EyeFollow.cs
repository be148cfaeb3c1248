/*
 * Turns this object every frame to face the player's world position.
 */
using UnityEngine;

public class EyeFollow : MonoBehaviour
{
    public Transform player;

    void Update()
    {
        transform.LookAt(player.position); 
    }
}
