/*
 * The looping gameplay sounds of the level (ambiences and the like) registered as instances: each
 * frame (AudioListenerController) they play at the game's time scale as pitch, and at their target
 * volume faded by their distance from the listener over their source's range. Unregistering takes
 * effect at the next time update.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public static class GameplayAudioManager
{
	public interface IGameplayAudioInstance
	{
		AudioObject AudioObject { get; }

		float TargetVolume { get; }
	}

	public static HashSet<IGameplayAudioInstance> s_audioInstances;

	public static HashSet<IGameplayAudioInstance> s_audioInstancesToRemove = new HashSet<IGameplayAudioInstance>();

	public static List<IGameplayAudioInstance> s_audioInstancesList = new List<IGameplayAudioInstance>();

	public static bool s_muted;

	// The burst group of intense gameplay sounds, whose copies per frame are capped together.
	public const string SFX_Group_Intense = "SFX_Group_Intense";

	// What a gameplay sound's volume is multiplied by: nothing while gameplay audio is muted.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static float GetVolumeMultiplier(IGameplayAudioInstance instance)
	{
		return s_muted ? 0f : 1f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void RegisterGameplayAudioInstance(IGameplayAudioInstance instance)
	{
		if (s_audioInstances == null)
			s_audioInstances = new HashSet<IGameplayAudioInstance>();
		s_audioInstancesToRemove.Remove(instance);
		if (s_audioInstances.Add(instance))
			s_audioInstancesList.Add(instance);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UnregisterGameplayAudioInstance(IGameplayAudioInstance instance)
	{
		if (s_audioInstances != null && s_audioInstances.Contains(instance))
			s_audioInstancesToRemove.Add(instance);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateTime()
	{
		foreach (IGameplayAudioInstance instance in s_audioInstancesToRemove)
		{
			s_audioInstances.Remove(instance);
			s_audioInstancesList.Remove(instance);
		}
		s_audioInstancesToRemove.Clear();

		foreach (IGameplayAudioInstance instance in s_audioInstancesList)
		{
			AudioObject audioObject = instance.AudioObject;
			if (audioObject && audioObject.primaryAudioSource)
				audioObject.primaryAudioSource.pitch = Time.timeScale;
		}
	}

	// The scene's active listener, looked up again once it is gone or switched off.
	static AudioListener s_listener;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateDistance()
	{
		if (!s_listener || !s_listener.isActiveAndEnabled)
			s_listener = Object.FindObjectOfType<AudioListener>();
		AudioListener listener = s_listener;
		foreach (IGameplayAudioInstance instance in s_audioInstancesList)
		{
			AudioObject audioObject = instance.AudioObject;
			if (!audioObject)
				continue;
			float volume = instance.TargetVolume;
			AudioSource source = audioObject.primaryAudioSource;
			if (listener && source && source.maxDistance > 0f)
				volume *= 1f - Mathf.Clamp01(Vector3.Distance(listener.transform.position, audioObject.transform.position) / source.maxDistance);
			audioObject.volume = volume;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	// Plays the sound looping on the parent, its range set to overrideRadius when one is given;
	// startVolume becomes the volume it plays at (times the item's own volume).
	public static AudioObject SpawnGameplayAudioObject(string ambientSFX, Transform parentTransform, float overrideRadius, ref float startVolume)
	{
		if (string.IsNullOrEmpty(ambientSFX))
			return null;
		AudioObject audioObject = ClockStone.AudioController.Play(ambientSFX, parentTransform, startVolume);
		if (audioObject == null)
			return null;
		AudioSource source = audioObject.primaryAudioSource;
		if (source)
		{
			source.loop = true;
			if (overrideRadius > 0f)
				source.maxDistance = overrideRadius;
		}
		startVolume = audioObject.volume;
		return audioObject;
	}
}
