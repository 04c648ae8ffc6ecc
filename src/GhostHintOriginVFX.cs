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

	public float m_resetTimer;

	// The hint's origin: the playback it starts reports back to it when its run is done.
	public void Start()
	{
		if (ghostplayBack != null)
			ghostplayBack.m_ghostHintOriginVFX = this;
	}

	// The player stepping in wakes the hint: the origin animates and bursts, and its ghost runs.
	public void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<GhostRecorder>() == null)
			return;
		_playerInsideTrigger = true;
		if (!_activated)
			Activate();
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.GetComponentInParent<GhostRecorder>() != null)
			_playerInsideTrigger = false;
	}

	public void Activate()
	{
		_activated = true;
		m_numCycles++;
		if (ghostHintOriginAnimator != null)
			ghostHintOriginAnimator.Play("Activate");
		if (activateParticles != null)
			activateParticles.Play();
		if (ghostplayBack != null)
			ghostplayBack.m_forceTrigger = true;
	}

	// The hint's run ended: the origin can wake it again, at once or (resetWithTimer) after its reset time.
	public void OnPlaybackDone()
	{
		m_resetTimer = resetWithTimer ? m_resetTimerLength : 0f;
		if (!resetWithTimer)
			ResetHint();
	}

	public void Update()
	{
		if (!_activated || m_resetTimer <= 0f)
			return;
		m_resetTimer -= Time.deltaTime;
		if (m_resetTimer <= 0f)
			ResetHint();
	}

	public void ResetHint()
	{
		_activated = false;
		if (ghostHintOriginAnimator != null)
			ghostHintOriginAnimator.Play("Idle");
		if (ghostplayBack != null)
			ghostplayBack.Rewind();
		// Still standing in it: the hint plays again.
		if (_playerInsideTrigger)
			Activate();
	}
}
