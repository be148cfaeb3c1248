/*
 * Moves pooled impact particle transforms to hit points in turn and activates them, reusing the
 * oldest once every slot has been used.
 */
using UnityEngine;

public class LetraImpactMain : MonoBehaviour
{
    [SerializeField] Transform[] particleImpact;
    int index = 0;

    public void SetImpact(Vector3 _pos, Vector3 scale)
    {
        // Raised by 0.01 units, so the effect sits just above _pos.
        particleImpact[index].position = _pos + Vector3.up * 0.01f;
        particleImpact[index].localScale = scale;
        particleImpact[index].gameObject.SetActive(true);

        index++;

        // Wraps back to 0: with three particles, the fourth impact reuses the first.
        if (index >= particleImpact.Length)
        {
            index = 0;
        }
    }
}
