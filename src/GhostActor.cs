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
		m_vanishing = false;
		m_init = true;
	}

	// Puts the actor on the frame's pose: position, facing angle, and its jump/land/shot state.
	public virtual void SetFrame(GhostFrame frame, Vector3 pos, float angle)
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
			// A shot flashes the ghost's body.
			m_flashTime = m_flashDuration;
		}
		// Running on the ground, falling once in the air a moment.
		if (animator != null)
		{
			GhostActorState state = m_forceRunning || m_timeInAirTicker < 0.1f ? GhostActorState.Running : GhostActorState.Falling;
			animator.SetBool("Running", state == GhostActorState.Running);
			animator.SetBool("Falling", state == GhostActorState.Falling);
			animator.SetBool("Shooting", m_shooter);
		}
		if (meshRenderer != null)
		{
			m_flashTime = Mathf.Max(0f, m_flashTime - Time.deltaTime);
			float flash = m_flashDuration > 0f ? m_flashTime / m_flashDuration : 0f;
			meshRenderer.material.color = Color.Lerp(m_defaultColor, m_flashColor, flash);
		}
	}

	// Fading out at the end of a run: gone after the vanish length.
	public virtual void Update()
	{
		if (!m_vanishing)
			return;
		m_vanishTimer += Time.deltaTime;
		if (m_vanishTimer >= m_vanishLength)
		{
			m_vanishing = false;
			gameObject.SetActive(false);
		}
	}

	// Hides the actor when its playback ends.
	public void Hide()
	{
		m_hidden = true;
		if (m_vanishLength > 0f && gameObject.activeSelf)
		{
			// It vanishes where it stands, with its particles.
			m_vanishing = true;
			m_vanishTimer = 0f;
			if (particles != null)
				particles.Play();
			return;
		}
		gameObject.SetActive(false);
	}
}
