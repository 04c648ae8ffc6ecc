/*
 * Holds the laser, its dot, candidate targets and timings for a sniper with delay, target-picking,
 * lock-on, shooting and done states. It also holds objects to enable, break or animate when it
 * finishes.
 */
using UnityEngine;
using UnityEngine.Playables;

public class RedSniper : MonoBehaviour
{
    /// <summary>
    /// The value in sniperType selects single-target or predictive aiming.
    /// </summary>
    public enum RedSniperType
    {
        SingleTarget,
        Predictive
    }

    public Transform laser;
    public Transform laserDot;
    public Transform[] targets;

    /// <summary>
    /// The target currently chosen from targets.
    /// </summary>
    public Transform m_target;

    public ParticleSystem impactParticles;

    public float m_stateTimer;
    public float m_lockOnLength;
    public float m_shootStateLength;
    public float initalDelayLength; // Needed for when a circle needs to be destroyed as laser trigger happens quickly

    public const float DESTROY_DELAY = 0.5f;

    public RedSniperType sniperType;

    public GameObject onFinishEnable;
    public float onFinishDelayLength;
    public ObjectSpawner onFinishBreakableSpawner;
    public Breakable[] onFinishBreakable;
    public float onFinishBreakableDelayLength;
    public Animation onFinishAnimation;
    public enum RedSniperState
    {
        Delay,
        PickingTarget,
        LockingOn,
        Shooting,
        Done
    }

    public RedSniperState m_state;

    public bool m_stateInit;
}
