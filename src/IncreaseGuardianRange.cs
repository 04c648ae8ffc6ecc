/*
 * Holds spawners, a frame delay, a range multiplier, and base alert and lose-target distances.
 */
using UnityEngine;

public class IncreaseGuardianRange : MonoBehaviour
{
    public int frameDelay = 3;
    public float mult = 1.25f;
    public EnemySpawner[] spawners;

    public float m_baseAlertDist;
    public float m_baseLoseTargetDist;
}
