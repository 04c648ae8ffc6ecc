/*
 * Holds an animator, particles, activation and player-in-trigger flags, a reset timer length, and
 * a wave identifier and delay.
 */
using UnityEngine;

public class DarkInsight : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every DarkInsight.
	/// </summary>
	public static bool resetWithTimer = false;
    
	public float m_resetTimerLength = 268f;

	public Animator insightAnimator;

    public ParticleSystem activateParticles;

	public bool _activated = false;

    public bool _playerInsideTrigger = false;

	public const string WAVE_ID = "WAVE_DARK_INSIGHT";

    public const float WAVE_SPAWN_DELAY = 1.25f;
}
