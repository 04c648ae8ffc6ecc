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
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Play()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void m_Play()
	{
	}
}
