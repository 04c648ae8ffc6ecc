using UnityEngine;

public class GhostHintOriginVFX : MonoBehaviour
{
	public static bool resetWithTimer;

	public float m_resetTimerLength;

	public Animator ghostHintOriginAnimator;

	public ParticleSystem activateParticles;

	public GhostPlayback ghostplayBack;

	public bool _activated;

	public bool _playerInsideTrigger;

	public int m_numCycles;
}
