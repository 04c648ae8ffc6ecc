using System;
using UnityEngine;
using ClockStone;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class Audio : Singleton<Audio>
{
	public enum AudioMusicPlaybackMode
	{
		PlayFromStart = 0,
		PlayFromLastTimestamp = 10,
		PlayFromStartIfNotAlreadyPlaying = 20
	}

	public event Action<float, bool> OnChangeVoiceoverVolume;

	public ClockStone.AudioController _masterAudioController;

	public AudioControllerData _globalVoiceoverAudioController;

	public AudioControllerData _hubVoiceoverAudioController;

	public List<AudioControllerData> _missionAudioControllers;

	public bool _initialized;

	public Dictionary<string, AudioMusicPlaybackData> _musicPlaybackData;

	public AudioObject _lastPlayedMusicObject;

	public ClockStone.AudioController MasterAudioController
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return null;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialize()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RefreshVoiceoverVolume()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnLoadMission(string missionID)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeMissionAudioControllerData(ClockStone.AudioController[] controllers)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeGlobalVoiceoverAudioController(ClockStone.AudioController[] controllers)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeHubVoiceoverAudioController(ClockStone.AudioController[] controllers)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioControllerData GetMissionAudioControllerData(string missionID)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ClockStone.AudioController FindAudioController(ClockStone.AudioController[] controllers, string resourceID, bool persistent)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DestroyAudioController(ClockStone.AudioController ac)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioObject PlayMusic(string musicID, AudioMusicPlaybackMode audioMusicPlaybackMode)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioObject PlayMusic(string musicID, float volume = 1f, float delay = 0f, AudioMusicPlaybackMode audioMusicPlaybackMode = AudioMusicPlaybackMode.PlayFromStart)
	{
		return null;
	}

	// Plays a sound that follows the given object.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static AudioObject PlayClipAttached(string audioID, GameObject attachTo)
	{
		return ClockStone.AudioController.Play(audioID, attachTo.transform);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopMusic(float fadeTime = 0f)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RecordMusicPlaybackData()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopAll(float fadeTime = 0f)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopAllExceptMusic(float fadeTime = 0f)
	{
	}
}
