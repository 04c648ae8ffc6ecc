using UnityEngine;
using ClockStone;
using System.Runtime.CompilerServices;

public class AudioManager : MonoBehaviour
{
	public AudioRegion[] _audioRegions;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetAudioRegions(bool audible)
	{
	}
}
