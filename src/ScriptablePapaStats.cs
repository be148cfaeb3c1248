/*
 * Per-stage difficulty settings that ProjectileManager steps through: arc height and flight time,
 * jokes needed to end the stage, damage per hit read by Player, letter spacing, and the letters'
 * start and end scale and end rotation.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PapaStat_", menuName = "ScriptableObjects/PapaStats", order =2)]
public class ScriptablePapaStats : ScriptableObject
{
    [Header("Move Stats")]
    public float yCurve;
    public float timeToReachTarget;

    [Header("Shoot Stats")]
    public int jokesToNext;
    public float projectileDmg;

    /// <summary>
    /// Share of the base flight time added per letter position; 0 makes every letter of a word land
    /// together.
    /// </summary>
    [Range(0,1)]
    public float trailDistanceInPercent;

    [Header("Scale Stats")]
    public float startScale;

    [Header("Final State Stats")]
    public Vector3 eulerEndRotation;

    public float endScale;

    public float targetYOffset;
}
