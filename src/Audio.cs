/*
 * Keeps voiceover audio controllers loaded and matched to the voiceover volume setting. It also
 * remembers where each music track stopped. Initialize scans the scene once for the toolkit's
 * AudioControllers and hands that array to the global, hub and mission AudioControllerData
 * entries, which reuse or instantiate their controllers; it then pushes GeneralSettings.voVol to
 * all of them. OnLoadMission keeps only the named mission's controller loaded. PlayMusic,
 * StopMusic and StopAll record the outgoing music's playback time in _musicPlaybackData by audio
 * id, and PlayFromLastTimestamp reads it back.
 */
using System;
using UnityEngine;
using ClockStone;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class Audio : Singleton<Audio>
{
	/// <summary>
	/// PlayFromStart always starts at 0. PlayFromLastTimestamp starts at the recorded time when
	/// there is one. PlayFromStartIfNotAlreadyPlaying hands back the current object when the same
	/// id is playing or paused.
	/// </summary>
	public enum AudioMusicPlaybackMode
	{
		PlayFromStart = 0,
		PlayFromLastTimestamp = 10,
		PlayFromStartIfNotAlreadyPlaying = 20
	}

	/// <summary>
	/// Raised by RefreshVoiceoverVolume with the volume and a mute flag that is true for a volume
	/// of zero or below.
	/// </summary>
	public event Action<float, bool> OnChangeVoiceoverVolume;

	public ClockStone.AudioController _masterAudioController;

	public AudioControllerData _globalVoiceoverAudioController;

	public AudioControllerData _hubVoiceoverAudioController;

	public List<AudioControllerData> _missionAudioControllers;

	public bool _initialized;

	/// <summary>
	/// Audio id to last recorded playback time. RecordMusicPlaybackData writes it and PlayMusic
	/// reads it.
	/// </summary>
	public Dictionary<string, AudioMusicPlaybackData> _musicPlaybackData;

	/// <summary>
	/// Music object from the last PlayMusic call here. StopMusic and StopAll clear it, so the
	/// "already playing" check and the time recording only see music started through this class.
	/// </summary>
	public AudioObject _lastPlayedMusicObject;

	public ClockStone.AudioController MasterAudioController
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Caches the toolkit instance on first success; while none exists it stays null and
			// each read looks again.
			if (_masterAudioController == null) _masterAudioController = ClockStone.AudioController.DoesInstanceExist();
			return _masterAudioController;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialize()
	{
		// Runs once. OnLoadMission calls it too, so loading a mission first still sets everything
		// up.
		if (_initialized) return;
		if (_musicPlaybackData == null) _musicPlaybackData = new Dictionary<string, AudioMusicPlaybackData>();
		if (_missionAudioControllers == null) _missionAudioControllers = new List<AudioControllerData>();
		// One scene scan shared by the three steps, so controllers already present under their
		// resource name are reused rather than instantiated again.
		ClockStone.AudioController[] controllers = FindObjectsOfType<ClockStone.AudioController>();
		InitializeGlobalVoiceoverAudioController(controllers);
		InitializeHubVoiceoverAudioController(controllers);
		InitializeMissionAudioControllerData(controllers);
		_initialized = true;
		// Runs after loading so that the freshly found controllers get the current volume.
		RefreshVoiceoverVolume();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RefreshVoiceoverVolume()
	{
		float volume = GeneralSettings.voVol;
		// Example: voVol 0 gives mute true and every controller at 0; voVol 0.4 gives each
		// controller 0.4.
		bool mute = volume <= 0f;
		if (_globalVoiceoverAudioController != null) _globalVoiceoverAudioController.SetVolume(volume, mute);
		if (_hubVoiceoverAudioController != null) _hubVoiceoverAudioController.SetVolume(volume, mute);
		foreach (AudioControllerData data in _missionAudioControllers)
		{
			if (data != null) data.SetVolume(volume, mute);
		}
		OnChangeVoiceoverVolume?.Invoke(volume, mute);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnLoadMission(string missionID)
	{
		Initialize();
		ClockStone.AudioController[] controllers = FindObjectsOfType<ClockStone.AudioController>();
		foreach (AudioControllerData data in _missionAudioControllers)
		{
			if (data == null) continue;
			// Load does nothing for an entry already loaded. Every other entry is unloaded, which
			// destroys its controller, so only this mission's controller stays loaded.
			if (data.ID == missionID) data.Load(controllers, false);
			else data.Unload();
		}
		// Applied again because a controller loaded just now still has its own volume.
		RefreshVoiceoverVolume();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeMissionAudioControllerData(ClockStone.AudioController[] controllers)
	{
		// A mission's controller already in the scene counts as loaded; the others load with their mission.
		foreach (AudioControllerData data in _missionAudioControllers)
		{
			if (data == null) continue;
			// The state is reset first so Load does not return early on stale data.
			data.audioControllerRef = null;
			data.isLoaded = false;
			foreach (ClockStone.AudioController ac in controllers)
			{
				// Load runs for each controller whose object is named after the resource, but
				// isLoaded stops every call after the first.
				if (ac != null && ac.gameObject.name == data.resourceID) data.Load(controllers, false);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeGlobalVoiceoverAudioController(ClockStone.AudioController[] controllers)
	{
		// The global controller is loaded as persistent, so one instantiated here survives scene
		// loads.
		if (_globalVoiceoverAudioController != null) _globalVoiceoverAudioController.Load(controllers, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitializeHubVoiceoverAudioController(ClockStone.AudioController[] controllers)
	{
		if (_hubVoiceoverAudioController != null) _hubVoiceoverAudioController.Load(controllers, false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioControllerData GetMissionAudioControllerData(string missionID)
	{
		foreach (AudioControllerData data in _missionAudioControllers)
		{
			// First entry with a matching ID, or null when none matches.
			if (data != null && data.ID == missionID) return data;
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ClockStone.AudioController FindAudioController(ClockStone.AudioController[] controllers, string resourceID, bool persistent)
	{
		// The controller of that resource in the scene, else a new one made from its prefab in Resources.
		foreach (ClockStone.AudioController ac in controllers)
		{
			// Matching is by GameObject name, which is why clones are renamed below.
			if (ac != null && ac.gameObject.name == resourceID) return ac;
		}
		// The resource ID doubles as the path under a Resources folder.
		GameObject prefab = Resources.Load<GameObject>(resourceID);
		if (prefab == null)
		{
			Debug.LogWarning("Audio: no audio controller " + resourceID);
			return null;
		}
		GameObject go = Instantiate(prefab);
		// Instantiate adds "(Clone)" to the name; renaming keeps it equal to resourceID so later
		// scene scans find this object.
		go.name = resourceID;
		ClockStone.AudioController controller = go.GetComponent<ClockStone.AudioController>();
		if (controller != null) controller.Persistent = persistent;
		if (persistent) DontDestroyOnLoad(go);
		return controller;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DestroyAudioController(ClockStone.AudioController ac)
	{
		if (ac == null) return;
		// Undoes the registration made in AudioControllerData.Load before the object goes.
		ClockStone.AudioController.RemoveAdditionalAudioController(ac);
		Destroy(ac.gameObject);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioObject PlayMusic(string musicID, AudioMusicPlaybackMode audioMusicPlaybackMode)
	{
		return PlayMusic(musicID, 1f, 0f, audioMusicPlaybackMode);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioObject PlayMusic(string musicID, float volume = 1f, float delay = 0f, AudioMusicPlaybackMode audioMusicPlaybackMode = AudioMusicPlaybackMode.PlayFromStart)
	{
		// Keeps the current playback only for the same id while it is playing or paused; a
		// different id or a stopped object falls through to a fresh start.
		if (audioMusicPlaybackMode == AudioMusicPlaybackMode.PlayFromStartIfNotAlreadyPlaying && _lastPlayedMusicObject != null
			&& _lastPlayedMusicObject.audioID == musicID && (_lastPlayedMusicObject.IsPlaying() || _lastPlayedMusicObject.IsPaused()))
		{
			return _lastPlayedMusicObject;
		}
		// Saves the outgoing track's time before it is replaced. Example: A is at 42.5 s when B
		// starts, so playing A again with PlayFromLastTimestamp resumes at 42.5.
		RecordMusicPlaybackData();
		float startTime = 0f;
		AudioMusicPlaybackData data;
		// With no recorded entry the track starts at 0.
		if (audioMusicPlaybackMode == AudioMusicPlaybackMode.PlayFromLastTimestamp && _musicPlaybackData.TryGetValue(musicID, out data))
		{
			startTime = data.lastTimestamp;
		}
		_lastPlayedMusicObject = ClockStone.AudioController.PlayMusic(musicID, volume, delay, startTime);
		return _lastPlayedMusicObject;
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
		// Recorded before stopping, while the object still reports its time.
		RecordMusicPlaybackData();
		ClockStone.AudioController.StopMusic(fadeTime);
		_lastPlayedMusicObject = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RecordMusicPlaybackData()
	{
		if (_musicPlaybackData == null) _musicPlaybackData = new Dictionary<string, AudioMusicPlaybackData>();
		if (_lastPlayedMusicObject == null) return;
		AudioMusicPlaybackData data;
		if (!_musicPlaybackData.TryGetValue(_lastPlayedMusicObject.audioID, out data))
		{
			data = new AudioMusicPlaybackData();
			_musicPlaybackData[_lastPlayedMusicObject.audioID] = data;
		}
		data.lastTimestamp = _lastPlayedMusicObject.audioTime;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopAll(float fadeTime = 0f)
	{
		RecordMusicPlaybackData();
		ClockStone.AudioController.StopAll(fadeTime);
		_lastPlayedMusicObject = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopAllExceptMusic(float fadeTime = 0f)
	{
		AudioObject music = ClockStone.AudioController.GetCurrentMusic();
		// Every playing object except the current music is stopped with the same fade.
		foreach (AudioObject audioObject in ClockStone.AudioController.GetPlayingAudioObjects(true))
		{
			if (audioObject != music) audioObject.Stop(fadeTime);
		}
	}
}
