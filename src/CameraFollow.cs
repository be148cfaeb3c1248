/*
 * Eases the camera toward the target plus offset along the x axis only, keeping its own height and
 * depth.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    void Update()
    {
        Vector3 tPos = target.position + offset;
        tPos.y = transform.position.y;
        tPos.z = transform.position.z;
        // Lerp by Time.deltaTime closes a frame-rate-scaled share of the gap each frame, about a
        // sixtieth at 60 fps, giving a soft follow.
        transform.position = Vector3.Lerp(transform.position, tPos, Time.deltaTime);
    }
}
