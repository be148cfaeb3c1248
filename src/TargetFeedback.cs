/*
 * Marks where a projectile will land, showing the same letter and growing with the flight.
 * Projectile calls ScaleInTime each frame with the flight share t, and the marker hides once t
 * reaches 0.85, before the projectile arrives.
 */
using UnityEngine;

public class TargetFeedback : MonoBehaviour
{   
    [SerializeField] Letra letra;

    [SerializeField] Transform trans;

    



    public void SetTarget(string _letter)
    {
        letra.ChangeFilter(_letter);
    }

    public void ScaleInTime(Vector3 startScale, Vector3 endScale, float t)
    {
        if(t >= 0.85f)
        {
            this.gameObject.SetActive(false);
        }

        trans.localScale = Vector3.Lerp(startScale, endScale, t);
    }
}
