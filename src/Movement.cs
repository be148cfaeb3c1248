/*
 * Applies the player's physical motion to a Rigidbody and tracks ground contact. Rotate sets a yaw
 * angular velocity, and Jump and TriangleJump each add one impulse with YForce upward. Update
 * refreshes isGrounded every frame with a short downward ray, and Player reads it before allowing
 * a jump.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{

    [Header("Setting")]
    [SerializeField] Rigidbody rb;
    [Header("Stats")]
    [SerializeField] float YForce;
    [SerializeField] float zForce;
    [SerializeField] float xForce;

    Transform trans;

    Vector3 dir;

    public bool isGrounded;

    private void Awake()
    {
        trans = transform;
    }

    public void Rotate(float _axisX)
    {

        // Replaces the angular velocity instead of adding to it, so the turn rate is _axisX *
        // xForce around world up, and an input of 0 stops the spin.
        rb.angularVelocity = (Vector3.up * _axisX) * xForce;

    }

    public void TriangleJump(TrianglePos _trianglePos)
    {
        // Each triangle jump goes up by YForce plus a world-space push: forward by zForce for up,
        // or sideways by xForce with half of zForce backward for left and right. Any other value
        // jumps straight up, and xForce is shared with the turn rate in Rotate.
        dir = Vector3.up * YForce;

        switch (_trianglePos)
        {
            case TrianglePos.up:
                dir += Vector3.forward * zForce;
                break;
            case TrianglePos.left:
                dir += Vector3.right * xForce + Vector3.back*(zForce/2);
                break;
            case TrianglePos.right:
                dir += Vector3.left * xForce + Vector3.back * (zForce / 2);
                break;
            default:
                break;
        }

        rb.AddForce(dir, ForceMode.Impulse);
    }

    public void Jump()
    {
        // Unlike TriangleJump, the push follows the body's own facing, and y is then overwritten
        // with YForce so a tilted body still gets the same upward impulse.
        dir = trans.forward * zForce;
        dir.y = YForce;

        rb.AddForce(dir, ForceMode.Impulse);
    }

    private void Update()
    {

        // The ray starts 0.05 above the pivot and reaches 0.1 down, so only surfaces up to 0.05
        // below the pivot count, and only when they are tagged Ground.
        if (Physics.Raycast(trans.position + Vector3.up * 0.05f, Vector3.down, out RaycastHit hit, 0.1f))
        {
            //Check for Tag
            if (hit.transform.CompareTag("Ground"))
            {
                isGrounded = true;
            }
            else
            {
                isGrounded = false;
            }
        }
        else
        {
            isGrounded = false;
        }
    }
}
