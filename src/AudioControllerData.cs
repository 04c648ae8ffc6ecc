using System.Runtime.CompilerServices;
using UnityEngine;

public class AudioControllerData
{
	public string ID;

	public string resourceID;

	public AudioController audioControllerRef;

	public bool isLoaded;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Load(AudioController[] controllers, bool isPersistent)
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
