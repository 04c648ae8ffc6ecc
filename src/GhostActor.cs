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

	public void Init(GhostPlayback playback)
	{
		m_ghostPlayback = playback;
		m_ghostType = playback.ghostType;
		m_lastPos = transform.position;
		m_hidden = false;
		m_init = true;
	}

	// Puts the actor on the frame's pose: position, facing angle, and its jump/land/shot state.
	public void SetFrame(GhostFrame frame, Vector3 pos, float angle)
	{
		m_lastPos = transform.position;
		transform.position = pos;
		transform.rotation = Quaternion.Euler(0f, angle, 0f);
		m_frame = frame;
		if (frame.grounded)
			m_timeInAirTicker = 0f;
		else
			m_timeInAirTicker += Time.deltaTime;
		if (frame.triggerEvent >= (int)GhostFrame.GhostFrameTriggerType.FiredType && frame.triggerEvent < (int)GhostFrame.GhostFrameTriggerType.DiscardType)
		{
			m_shooter = true;
			m_shootPos = pos;
		}
	}

	// Hides the actor when its playback ends.
	public void Hide()
	{
		m_hidden = true;
		gameObject.SetActive(false);
	}
}
