/*
 * Plays audioRef on this object, either immediately or once a delay counted down in Update runs
 * out. It can start on enable when playOnEnable is set, or whenever Play is called.
 */
using UnityEngine;
using ClockStone;
using System.Runtime.CompilerServices;

public class AudioPlayOneShot : MonoBehaviour
{
	public bool playOnEnable;

	public string audioRef;

	public float delay;

	public float m_delayTimer;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		if (playOnEnable) Play();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		// A timer at or below zero means nothing is pending. Calling Play while a play is pending
		// restarts the countdown.
		if (m_delayTimer <= 0f) return;
		m_delayTimer -= Time.deltaTime;
		if (m_delayTimer <= 0f) m_Play();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Play()
	{
		if (delay > 0f) m_delayTimer = delay;
		else m_Play();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void m_Play()
	{
		ClockStone.AudioController.Play(audioRef, transform);
	}
}
