/*
 * The game's own audio front. Menus, levels and effects ask it by sound id for one-shot effects,
 * interface sounds, music changes and looping 3D sounds; it plays them through the ClockStone
 * audio toolkit and keeps the sounds it started so they can be found and stopped by name. It also
 * switches the CRT screen effect on and off for the options menu. One is made when the scene holds
 * none.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController _instance;

	public readonly List<ClockStone.AudioObject> _sounds = new List<ClockStone.AudioObject>();

	public static AudioController instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<AudioController>();
			if (_instance == null) _instance = new GameObject("AudioController").AddComponent<AudioController>();
			return _instance;
		}
	}

	// Whether a controller exists, without making one.
	public static bool HasInstance => _instance != null || FindObjectOfType<AudioController>() != null;

	public void Awake()
	{
		_instance = this;
	}

	public void PlaySFX(string sfxID)
	{
		if (!string.IsNullOrEmpty(sfxID)) Track(ClockStone.AudioController.Play(sfxID));
	}

	public void PlayUISound(AudioControllerUI.SFXUI sound)
	{
		PlaySFX(sound.ToString());
	}

	public void PlayWorldOneShotSound(string sfxID, Vector3 position)
	{
		if (!string.IsNullOrEmpty(sfxID)) Track(ClockStone.AudioController.Play(sfxID, position));
	}

	// Fades the current music out over fadeOutTime and, unless fadeOutOnly, starts musicID after
	// delay (after the fade out too when delayedStart), fading it in over fadeInTime.
	public void FadeToNewMusicByID(int layer, string musicID, float fadeOutTime, float fadeInTime, bool fadeOutOnly, float delay, bool delayedStart)
	{
		ClockStone.AudioController.StopMusic(fadeOutTime);
		if (fadeOutOnly || string.IsNullOrEmpty(musicID)) return;
		ClockStone.AudioObject music = ClockStone.AudioController.PlayMusic(musicID, 1f, delayedStart ? delay + fadeOutTime : delay);
		if (music != null && fadeInTime > 0f) music.FadeIn(fadeInTime);
	}

	public void FadeOutMainMusic(float delay, float fadeOutTime, float fadeInTime, float startTime)
	{
		ClockStone.AudioController.StopMusic(delay + fadeOutTime);
	}

	public void EnableCRTEffect()
	{
		SetCRTEffect(true);
	}

	public void DisableCRTEffect()
	{
		SetCRTEffect(false);
	}

	public void SetCRTEffect(bool on)
	{
		CRTEffectController crt = FindObjectOfType<CRTEffectController>();
		if (crt != null) crt.SetCRT(on);
	}

	public ClockStone.AudioObject PlaySound2D(AudioClip clip, MusicMixerType mixer, AudioSettings settings = null)
	{
		if (clip == null) return null;
		return Track(ClockStone.AudioController.Play(clip.name, Volume(settings)));
	}

	public ClockStone.AudioObject PlaySound3D(AudioClip clip, MusicMixerType mixer, Vector3 position, AudioSettings settings = null)
	{
		if (clip == null) return null;
		return Track(ClockStone.AudioController.Play(clip.name, position, null, Volume(settings)));
	}

	public ClockStone.AudioObject PlaySound3D(string sfxID, AudioMixerChannel channel, Vector3 position, bool loop = false)
	{
		ClockStone.AudioObject sound = Track(ClockStone.AudioController.Play(sfxID, position));
		if (sound != null && sound.primaryAudioSource != null) sound.primaryAudioSource.loop = loop;
		return sound;
	}

	// The live sound this controller started whose object has the given name.
	public ClockStone.AudioObject FindAudioObject(string name)
	{
		_sounds.RemoveAll(s => s == null);
		return _sounds.Find(s => s.name == name);
	}

	public void StopAudio(string name)
	{
		ClockStone.AudioObject sound = FindAudioObject(name);
		if (sound != null) sound.Stop();
	}

	public static float Volume(AudioSettings settings)
	{
		return (settings != null ? settings.volume : 1f) * AudioSettings.GlobalSoundEffectsVol;
	}

	public ClockStone.AudioObject Track(ClockStone.AudioObject sound)
	{
		if (sound != null) _sounds.Add(sound);
		return sound;
	}
}
