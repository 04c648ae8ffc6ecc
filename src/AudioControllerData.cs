using System.Runtime.CompilerServices;
using UnityEngine;

public class AudioControllerData
{
	public string ID;

	public string resourceID;

	public ClockStone.AudioController audioControllerRef;

	public bool isLoaded;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Load(ClockStone.AudioController[] controllers, bool isPersistent)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetVolume(float volume, bool mute)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Unload()
	{
	}
}
