/*
 * Pairs an ID with a Resources name for one audio controller and tracks whether it is loaded. Load
 * gets the controller through Audio.FindAudioController and registers it with the toolkit; Unload
 * destroys it; SetVolume sets it.
 */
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
		if (isLoaded) return;
		audioControllerRef = Audio.Instance.FindAudioController(controllers, resourceID, isPersistent);
		// When no controller is found, isLoaded stays false, so a later Load tries again.
		if (audioControllerRef == null) return;
		ClockStone.AudioController.AddAdditionalAudioController(audioControllerRef);
		isLoaded = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetVolume(float volume, bool mute)
	{
		if (audioControllerRef != null) audioControllerRef.Volume = mute ? 0f : volume;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Unload()
	{
		if (!isLoaded) return;
		Audio.Instance.DestroyAudioController(audioControllerRef);
		audioControllerRef = null;
		isLoaded = false;
	}
}
