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
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UnregisterGameplayAudioInstance(IGameplayAudioInstance instance)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateTime()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateDistance()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static AudioObject SpawnGameplayAudioObject(string ambientSFX, Transform parentTransform, float overrideRadius, ref float startVolume)
	{
		return null;
	}
}
