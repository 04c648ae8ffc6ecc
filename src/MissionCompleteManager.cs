/*
 * Plays a mission-complete Timeline once. The first Update starts a coroutine that enters the
 * cutscene state, fades out music and restarts the director from zero. It waits the timeline
 * length plus the delay, then waits for the timeline to activate the end marker, then restores the
 * previous state and destroys this object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

public class MissionCompleteManager : MonoBehaviour
{
	[Tooltip("When this object is set active by the Timeline, end the cutscene.")]
	public GameObject activationEndMarker;

	public bool _isPlaying;

	public float timelineStartDelay;

	public PlayableDirector director;

	public void Start()
	{
		_isPlaying = false;
		// The marker starts hidden so the wait below ends only when the Timeline activates it.
		activationEndMarker.SetActive(value: false);
	}

	public void Update()
	{
		if (!_isPlaying)
		{
			_isPlaying = true;
			StartCoroutine(TimelineRoutine());
		}
	}

	public IEnumerator TimelineRoutine()
	{
		GameplayController.instance.SetState(GameplayController.State.TimelineCutscene);
		AudioController.instance.FadeOutMainMusic(0f, 0.1f, 3f, 0f);
		yield return new WaitForSecondsRealtime(timelineStartDelay);
		director.Stop();
		director.time = 0.0;
		director.Play(director.playableAsset, DirectorWrapMode.None);
		yield return new WaitForSecondsRealtime((float)director.duration + timelineStartDelay);
		while (!activationEndMarker.activeInHierarchy)
		{
			yield return null;
		}
		GameplayController.instance.ResumeToPreviousGameState();
		Object.Destroy(base.gameObject);
	}
}
