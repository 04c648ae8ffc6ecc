using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Audio;

public class AudioMixController : Singleton<AudioMixController>
{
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
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void TransitionToSnapshot(Snapshot snapshot, float transitionDuration)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public AudioMixerSnapshot GetSnapshot(Snapshot snapshotEnum)
	{
		return null;
	}
}
