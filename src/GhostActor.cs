using UnityEngine;

public class GhostActor : MonoBehaviour
{
	public enum GhostActorState
	{
		Running,
		Falling
	}

	public GhostUtils.GhostType m_ghostType;

	public ParticleSystem teleportParticles;

	public Transform shoulderTransform;

	public MeshRenderer meshRenderer;

	public GameObject mikeyHack;

	public Animator animator;

	public ParticleSystem particles;

	public float m_flashTime;

	public float m_disappearTime;

	public float m_flashDuration;

	public Color m_defaultColor;

	public Color m_flashColor;

	public float m_timeInAirTicker;

	public float m_vanishTimer;

	public Transform feetCamera;

	public GhostPlayback m_ghostPlayback;

	public Vector3 m_lastPos;

	public bool m_init;

	public bool m_shooter;

	public Vector3 m_shootPos;

	public Vector3 m_lookPosition;

	public bool m_useLookPosition;

	public bool m_forceRunning;

	public GhostFrame m_frame;

	public bool m_hidden;

	public bool m_vanishing;

	public float m_vanishLength;
}
