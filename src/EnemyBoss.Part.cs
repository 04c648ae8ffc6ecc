/*
 * The rest of EnemyBoss: the encounter that runs it (manager), whether a virus has taken it over
 * (it then has no name), where it last attacked and teleports next, its size, its fade (alpha) and
 * the slow motion of its death.
 */
using UnityEngine;

public partial class EnemyBoss
{
    public static bool virusTakeover;

    public BossEncounter manager;
    public Vector3 lastAttackAnimationPosition;
    public Vector3 _nextWaypointPosition;
    public float halfHeight = 2f;
    public float _alpha = 1f;

    /// <summary>How visible the boss is; written to its materials' alpha.</summary>
    public float alpha
    {
        get { return _alpha; }
        set
        {
            _alpha = value;
            foreach (var material in GetMaterials())
            {
                var color = material.color;
                color.a = value;
                material.color = color;
            }
        }
    }

    public void SetTimescale(float timeScale)
    {
        Time.timeScale = Mathf.Max(0f, timeScale);
    }
}
