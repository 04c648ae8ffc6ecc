/*
 * The player's character controller as hazards handle it: its velocities and momentum (zeroed
 * when a beam pins it), its stun, its checkpoint teleport effect and its animation controller.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds the player character's motion state, stun and animation hooks as public fields that other
/// code reads and writes. Awake publishes the instance in the static Player, so the last one
/// awakened wins. Update counts the stun timer down and clears the stun when it runs out.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [Serializable]
    public class AnimationController
    {
        public Animator animator;
        public float LandingDampener;

        public void Land()
        {
            if (animator != null) animator.SetTrigger("Land");
        }

        public void Idle()
        {
            if (animator != null) animator.SetTrigger("Idle");
        }

        public void StopAnimators()
        {
            // Freezes the animator by setting its speed to zero; nothing here sets it back.
            if (animator != null) animator.speed = 0f;
        }

        public void StopAll()
        {
            if (animator != null) animator.StopPlayback();
        }
    }

    public static PlayerController Player;

    public Vector3 Velocity;
    public Vector3 GroundVelocity;
    public Vector3 m_velocity;
    public Vector3 m_groundVelocity;
    public Vector3 m_currentHorizontalMomentum;
    public ParticleSystem m_checkpointTeleportFX;
    public AnimationController AnimCont;
    public SourceFlag Stunned = new SourceFlag();
    public CharacterController characterController => GetComponent<CharacterController>();
    public float m_stunDurationTracker;

    public void Awake()
    {
        Player = this;
    }

    public void Update()
    {
        // Counts only while positive: 0.5 at 0.02 a frame runs out after about 25 frames, then
        // stays at or below zero.
        if (m_stunDurationTracker > 0f && (m_stunDurationTracker -= Time.deltaTime) <= 0f)
        {
            // Drops every stun source at once.
            Stunned._sources.Clear();
        }
    }
}
