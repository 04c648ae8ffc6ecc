/*
 * Loads the master AudioMixer from Resources on first use and looks up one snapshot per Snapshot
 * value by its name. TransitionToSnapshot and SetVolume each call Initialize first. A
 * last-assigned snapshot is remembered so the mix can return to it after Pause. SetVolume turns a
 * linear 0 to 1 volume into decibels on an exposed mixer parameter.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Audio;

public class AudioMixController : Singleton<AudioMixController>
{
	/// <summary>
	/// Each value except LastAssignedState must match a snapshot name in the mixer, because
	/// Initialize looks snapshots up by ToString.
	/// </summary>
	public enum Snapshot
	{
		LastAssignedState = -10,
		Default = 0,
		Pause = 10,
		Killscreen = 20,
		Cutscene = 30,
		Results_Animation = 40
	}

	public const string AUDIO_MIXER_PATH = "AudioMixer_Master";

	public AudioMixer m_audioMixer;

	/// <summary>
	/// Transition durations in seconds, one in and one out per snapshot.
	/// </summary>
	public const float SNAPSHOT_TRANSITION_DEFAULT = 0.05f;

	public AudioMixerSnapshot m_snapshotDefault;

	public const float SNAPSHOT_TRANSITION_PAUSE_IN = 0.1f;

	public const float SNAPSHOT_TRANSITION_PAUSE_OUT = 0.1f;

	public AudioMixerSnapshot m_snapshotPause;

	public const float SNAPSHOT_TRANSITION_KILLSCREEN_IN = 0f;

	public const float SNAPSHOT_TRANSITION_KILLSCREEN_OUT = 0.1f;

	public AudioMixerSnapshot m_snapshotKillscreen;

	public const float SNAPSHOT_TRANSITION_CUTSCENE_IN = 0f;

	public const float SNAPSHOT_TRANSITION_CUTSCENE_OUT = 0f;

	public AudioMixerSnapshot m_snapshotCutscene;

	public const float SNAPSHOT_TRANSITION_RESULTS_ANIMATION_IN = 0.1f;

	public const float SNAPSHOT_TRANSITION_RESULTS_ANIMATION_OUT = 3f;

	public AudioMixerSnapshot m_snapshotResults_Animation;

	public AudioMixerSnapshot m_lastAssignedSnapshot;

	public bool m_initialized;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialize()
	{
		if (m_initialized) return;
		m_audioMixer = Resources.Load<AudioMixer>(AUDIO_MIXER_PATH);
		// FindSnapshot gives null when no snapshot has that name; TransitionToSnapshot then does
		// nothing for that value.
		m_snapshotDefault = m_audioMixer.FindSnapshot(Snapshot.Default.ToString());
		m_snapshotPause = m_audioMixer.FindSnapshot(Snapshot.Pause.ToString());
		m_snapshotKillscreen = m_audioMixer.FindSnapshot(Snapshot.Killscreen.ToString());
		m_snapshotCutscene = m_audioMixer.FindSnapshot(Snapshot.Cutscene.ToString());
		m_snapshotResults_Animation = m_audioMixer.FindSnapshot(Snapshot.Results_Animation.ToString());
		// Starts at Default so that LastAssignedState has a target before any transition.
		m_lastAssignedSnapshot = m_snapshotDefault;
		m_initialized = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void TransitionToSnapshot(Snapshot snapshot, float transitionDuration)
	{
		// Pause lies over the mix for a while; leaving it goes back to the last assigned snapshot.
		Initialize();
		AudioMixerSnapshot target = GetSnapshot(snapshot);
		if (target == null) return;
		target.TransitionTo(transitionDuration);
		// Example: Cutscene, then Pause, then LastAssignedState. Pause does not overwrite the
		// remembered snapshot, so the mix returns to Cutscene.
		if (snapshot != Snapshot.Pause && snapshot != Snapshot.LastAssignedState) m_lastAssignedSnapshot = target;
	}

	// A volume (0 to 1, as the options' sliders give it) on the mixer's exposed parameter of that name, in decibels.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetVolume(string parameter, float volume)
	{
		Initialize();
		// Twenty times log10 of the volume: 1 gives 0 dB, 0.5 about -6 dB, and 0 is clamped to
		// 0.0001, giving -80 dB instead of negative infinity.
		m_audioMixer.SetFloat(parameter, Mathf.Log10(Mathf.Max(volume, 0.0001f)) * 20f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioMixerSnapshot GetSnapshot(Snapshot snapshotEnum)
	{
		switch (snapshotEnum)
		{
			case Snapshot.LastAssignedState: return m_lastAssignedSnapshot;
			case Snapshot.Default: return m_snapshotDefault;
			case Snapshot.Pause: return m_snapshotPause;
			case Snapshot.Killscreen: return m_snapshotKillscreen;
			case Snapshot.Cutscene: return m_snapshotCutscene;
			case Snapshot.Results_Animation: return m_snapshotResults_Animation;
		}
		// Values not listed give null.
		return null;
	}
}
