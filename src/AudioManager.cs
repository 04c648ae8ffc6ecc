/*
 * Plays sounds through the audio toolkit for code that reaches it statically or through Main.
 * PlayAudio is the shared helper: it starts a sound, sets looping and hooks an optional completion
 * callback. The voice stops act on the "Voice" category. SetAudioRegions switches every assigned
 * AudioRegion audible or silent.
 */
using UnityEngine;
using ClockStone;
using System.Runtime.CompilerServices;

public class AudioManager : MonoBehaviour
{
	public enum SFXType
	{
		Yes,
		No
	}

	/// <summary>
	/// Category name given to StopCategory by both voice stop methods.
	/// </summary>
	public const string VOICE_CATEGORY = "Voice";

	public static AudioManager _main;

	public AudioRegion[] _audioRegions;

	public SoundPlayer SoundPlayerMisc;

	public float _depthOfField;

	public float _sfxDist;

	// The live audio manager; one is made when the scene holds none.
	public static AudioManager Main
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (_main == null) _main = FindObjectOfType<AudioManager>();
			if (_main == null) _main = new GameObject("AudioManager").AddComponent<AudioManager>();
			return _main;
		}
	}

	// Plays a sound by id through the audio toolkit; onComplete is called when it has played to its end.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static AudioObject PlayAudio(string audioID, bool loop, System.Action onComplete = null)
	{
		AudioObject audioObject = ClockStone.AudioController.Play(audioID);
		if (audioObject == null) return null;
		// Looping is set on the source after the sound has started.
		if (audioObject.primaryAudioSource != null) audioObject.primaryAudioSource.loop = loop;
		// The wrapper calls onComplete without any of the delegate's own arguments.
		if (onComplete != null) audioObject.completelyPlayedDelegate = delegate { onComplete(); };
		return audioObject;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayGlobal(string audioID)
	{
		PlayAudio(audioID, false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayEventGlobal(string eventName, int priority)
	{
		PlayAudio(eventName, false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlaySFX(SFXType type, float pitch, float volume)
	{
		// The enum name is the audio id; for example, SFXType.Yes plays "Yes".
		AudioObject audioObject = ClockStone.AudioController.Play(type.ToString(), volume);
		if (audioObject != null && audioObject.primaryAudioSource != null) audioObject.primaryAudioSource.pitch = pitch;
	}

	// Starts a looping sound (music or ambience) unless it is already playing.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioObject PlayLoopingAudioHolder(string audioID, float delay, float volume, Vector3 position, bool positional, bool restart, bool persistent)
	{
		// Returns null for an empty id, or when the sound is already playing and restart is false;
		// with restart true another copy starts.
		if (string.IsNullOrEmpty(audioID) || (!restart && ClockStone.AudioController.IsPlaying(audioID))) return null;
		// A positional sound plays at the given point with no parent; otherwise it plays without a
		// position.
		AudioObject audioObject = positional ? ClockStone.AudioController.Play(audioID, position, null, volume, delay) : ClockStone.AudioController.Play(audioID, volume, delay);
		if (audioObject != null && audioObject.primaryAudioSource != null) audioObject.primaryAudioSource.loop = true;
		return audioObject;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FadeOutMusic(float fadeTime)
	{
		ClockStone.AudioController.StopMusic(fadeTime);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FadeOutVoiceSoundLoops(float fadeTime)
	{
		ClockStone.AudioController.StopCategory(VOICE_CATEGORY, fadeTime);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopVoiceSounds()
	{
		ClockStone.AudioController.StopCategory(VOICE_CATEGORY);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetDepthOfField(float value)
	{
		_depthOfField = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSFXDist(float value)
	{
		_sfxDist = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetAudioRegions(bool audible)
	{
		foreach (AudioRegion region in _audioRegions)
		{
			// Null entries are skipped.
			if (region != null) region.SetAudible(audible);
		}
	}
}
