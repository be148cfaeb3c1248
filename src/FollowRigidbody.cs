/*
 * Each physics step moves body to the target's position, raised by offset along world up, and
 * copies the target's rotation through MovePosition and MoveRotation.
 */
using UnityEngine;

public class FollowRigidbody : MonoBehaviour
{
    public Rigidbody body;
    public Rigidbody target;

    public float offset;

    private void FixedUpdate()
    {
        body.MovePosition(target.position + Vector3.up * offset);
        body.MoveRotation(target.rotation);
    }
}
