/*
 * Plays timed light-and-sound effects. After the game's first load it picks one schedule at random
 * and runs a coroutine that waits a random delay, plays the schedule's next event, and repeats
 * without end. Each event animates the directional light's intensity by a curve scaled from
 * directionalLightStartingIntensity, and may play a one-shot sound at the player. Pausing stops
 * the schedule coroutine held in _playEventRoutine, and unpausing starts a fresh one on a randomly
 * chosen schedule. Named one-shot events can also be played by ID.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using ClockStone;
using eToile;
using UnityEngine;

public class EnvironmentFX : MonoBehaviour
{
	public Light directionalLight;
	
	public float directionalLightStartingIntensity;
	
	public EnvironmentFXEventSchedule[] eventSchedules;

	public EnvironmentFXEvent[] fxEventOneShots;
	
	public bool _cancelCoroutineTrigger;
	public Coroutine _playEventRoutine;
	[System.NonSerialized] public System.Action _onPauseGame, _onUnpauseGame;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// The check on this skips a component that was destroyed before the load event fires,
		// because the handler stays subscribed.
		GameEvents.OnGameLoadedInitially += delegate
		{
			if (this)
				StartEventSchedule(eventSchedules[Random.Range(0, eventSchedules.Length)]);
		};
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayEvent(string eventID)
	{
		foreach (EnvironmentFXEvent fxEvent in fxEventOneShots)
		{
			// Every one-shot whose ID matches is played, so events sharing an ID play together. An
			// ID with no match plays nothing.
			if (fxEvent && fxEvent.eventID.Equals(eventID))
				PlayEvent(fxEvent);
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PlayEvent(EnvironmentFXEvent newEvent)
	{
		// Event coroutines are not kept in _playEventRoutine, so the pause handler does not stop
		// them.
		if (Application.isPlaying)
			StartCoroutine(PlayEventRoutine(newEvent));
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator PlayEventRoutine(EnvironmentFXEvent newEvent)
	{
		// An event with no curve or with zero duration does nothing at all, and that includes
		// playing no sound.
		if (newEvent.directionalLightAnimation != null && newEvent.directionalLightAnimationDuration > 0)
		{
			if (!string.IsNullOrEmpty(newEvent.audioID))
			{
				SFX.EmitterGame emitter = new SFX.EmitterGame();
				emitter.AttachToTransform(Player.instance.transform);
				emitter.PlayOneShot(newEvent.audioID);
			}
			
			newEvent.OnPlayEvent();
			
			float t = 0;
			while (t <= newEvent.directionalLightAnimationDuration)
			{
				t += Time.deltaTime;

				if (directionalLight)
					directionalLight.intensity = newEvent.GetIntensityAtValue(t / newEvent.directionalLightAnimationDuration, directionalLightStartingIntensity);
				
				yield return null;
			}
		}

		yield return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StartEventSchedule(EnvironmentFXEventSchedule newSchedule)
	{
		if (_playEventRoutine != null)
			StopCoroutine(_playEventRoutine);

		_playEventRoutine = StartCoroutine(PlayEventScheduleRoutine(newSchedule));
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator PlayEventScheduleRoutine(EnvironmentFXEventSchedule newSchedule)
	{
		yield return null;

		const float noVarianceMultiplier = .2f;
		// The random multiplier ranges from 0.2 to 1.2. For example, Random.value 0.5 plus 0.2
		// gives 0.7. With a range of (10, 20) picking 15 and a time scale of 1, the delay is 0.7 ×
		// 15 = 10.5 seconds.
		float delay = (Random.value + noVarianceMultiplier) * Random.Range(newSchedule.timeBetweenEventRange.x, newSchedule.timeBetweenEventRange.y) * TimeManager.i.GetCurrentTimeScale();

		while (true)
		{
			float t = 0;

			while (t <= delay)
			{
				t += Time.deltaTime;
				yield return null;
			}

			PlayEvent(newSchedule.GetNextEvent());
			delay = (Random.value + noVarianceMultiplier) * Random.Range(newSchedule.timeBetweenEventRange.x, newSchedule.timeBetweenEventRange.y) * TimeManager.i.GetCurrentTimeScale();
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		PauseGame.OnPauseGame += _onPauseGame = delegate
		{
			if (_playEventRoutine != null)
				StopCoroutine(_playEventRoutine);
		};
		PauseGame.OnUnpauseGame += _onUnpauseGame = delegate
		{
			_playEventRoutine = StartCoroutine(PlayEventScheduleRoutine(eventSchedules[Random.Range(0, eventSchedules.Length)]));
		};
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		// Unsubscribe to avoid duplicates
		PauseGame.OnPauseGame -= _onPauseGame;
		PauseGame.OnUnpauseGame -= _onUnpauseGame;
	}
}
