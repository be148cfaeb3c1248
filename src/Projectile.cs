/*
 * Drives one pooled letter projectile. SetProjectile resets its start and end position, scale and
 * rotation, shows it with the given letter, and places a separate TargetFeedback marker at the
 * landing point. The owner then calls MoveScaleAndRotate once per frame, which blends all three
 * values by the share of flight time elapsed and adds a sine arc to the height. On the call after
 * the time runs out it hides both objects and returns false. The mesh collider takes the same
 * letter mesh.
 */
using TMPro;
using UnityEngine;

public class Projectile : MonoBehaviour
{

    Vector3 startPoint;
    /// <summary>
    /// ProjectileManager reads this on landing to place the impact effect.
    /// </summary>
    [HideInInspector] public Vector3 endPoint;

    Vector3 startScale;
    [HideInInspector] public Vector3 endScale;

    Quaternion startRotation;
    Quaternion endRotation;

    /// <summary>
    /// Seconds since SetProjectile, reset there to 0 so a reused pooled projectile starts its
    /// flight over.
    /// </summary>
    float elapsedTime;

    [SerializeField] Transform trans;

    [SerializeField] Letra letra;
    [SerializeField] TargetFeedback targetFeedback;
    [SerializeField] MeshCollider meshColl;

    /// <summary>
    /// Flight share from elapsedTime / timeToReachTarget, used by MoveProjectile, Scale and Rotate
    /// in the same frame.
    /// </summary>
    float t;
    float timeToReachTarget = 2f;
    float arcHeight = 10;


    /// <summary>
    /// Returns false when letra has no mesh for the letter, which lets Shoot skip it before the
    /// projectile is touched.
    /// </summary>
    public bool IsValidLetter(string _letter)
    {
        return letra.GetMesh(_letter) != null;
    }

    public void SetProjectile(Vector3 _startPoint, Vector3 _endPoint, Quaternion _startRotation,
                             Vector3 _eulerEndRotation, float _timeToReachTarget,float _arcHeight, 
                             float _startScale, float _endScale, string _letter)
    {

        endPoint = _endPoint;
        timeToReachTarget = _timeToReachTarget;
        startPoint = _startPoint;
        elapsedTime = 0;
        arcHeight = _arcHeight;

        startScale = Vector3.one * _startScale;
        endScale = Vector3.one * _endScale;

        trans.position = _startPoint; 
        trans.localScale = startScale;

        startRotation = _startRotation;
        endRotation = Quaternion.Euler(_eulerEndRotation);

        this.gameObject.SetActive(true);
        //Letras

        letra.ChangeFilter(_letter);


        targetFeedback.SetTarget(_letter);

        // Detaching the marker keeps it fixed at endPoint while this projectile moves.
        targetFeedback.transform.SetParent(null);
        targetFeedback.transform.position = endPoint;

        // The marker starts at the projectile's start scale, and ScaleInTime then grows it in step
        // with the flight.
        targetFeedback.transform.localScale = startScale;

        targetFeedback.transform.rotation = endRotation;


        targetFeedback.gameObject.SetActive(true);

        meshColl.sharedMesh = letra.GetMesh(_letter);

    }

    public bool MoveScaleAndRotate()
    {
        // t is taken before elapsedTime advances, so the first frame uses t = 0 and t stays below
        // 1 here; the frame after time runs out calls Impact instead of moving. A
        // timeToReachTarget of 0 or less lands on the first call.
        if (elapsedTime < timeToReachTarget)
        {
            t = elapsedTime / timeToReachTarget;

            MoveProjectile();
            Scale();
            Rotate();
            targetFeedback.ScaleInTime(startScale,endScale,t);

            elapsedTime += Time.deltaTime;

            return true;
        }
        else
        {
            Impact();
            return false;
        }
    }

    void MoveProjectile()
    {
        // sin(t*PI) is 0 at both ends and 1 at t = 0.5, so at mid-flight the letter is arcHeight
        // above the straight line: with y going from 0 to 4 and arcHeight 10, mid-flight y is 2 +
        // 10 = 12.
        float arc = Mathf.Sin(t * Mathf.PI);

        float posY = Mathf.Lerp(startPoint.y, endPoint.y, t) + arcHeight * arc;
        float posX = Mathf.Lerp(startPoint.x, endPoint.x, t);
        float posZ = Mathf.Lerp(startPoint.z, endPoint.z, t);

        trans.position = new Vector3(posX, posY, posZ);
    }

    void Rotate()
    {
        trans.rotation = Quaternion.Lerp(startRotation, endRotation, t);
    }

    void Scale()
    {
        trans.localScale = Vector3.Lerp(startScale, endScale, t);
    }

    void Impact()
    {
        // This only hides the objects; ProjectileManager takes the projectile off its active list
        // when MoveScaleAndRotate returns false.
        this.gameObject.SetActive(false);
        targetFeedback.gameObject.SetActive(false);
    }
}
