/*
 * Holds a target time scale and reports pause and time-scale state. A coroutine flags a time stun
 * for a span counted in unscaled time, so the stun ends on schedule even while the game clock is
 * slowed or stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{

	public float targetTimeScale;

	public const float TIMESCALE_EASE = 10f;
	
	
	public float _pauseTimeScale;

	
	public int SHADER_UNSCALED_TIME_ID;
	public bool _isDoingStun;

	/// <summary>The live TimeManager, set when it wakes.</summary>
	public static TimeManager i;
	public static float DeltaTime => Time.deltaTime;
	public static float FixedDeltaTime => Time.fixedDeltaTime;
	public static float NormalDeltaTime() => Time.deltaTime;
	/// <summary>True while the game clock runs (time scale above zero).</summary>
	public static bool TimeActive => Time.timeScale > 0f;
	public float realDeltaTime => Time.unscaledDeltaTime;

	public void Awake() {
		i = this;
	}

	public  void Start() {
		
	}

	public  void Update() {
		
	}

	
	public  void SetPause(bool pause) {
		
	}
	public  bool GetIsPaused() {
		// Pause is judged from the target, not the live Time.timeScale, so a zero target reads as
		// paused at once.
		return targetTimeScale == 0f;
	}

	public  void SetTargetTimescale(float newTimeScale, bool force = false) {
		
	}

	public  void DoTimeStun(float duration) {
    }

	public IEnumerator DoTimeStunRoutine(float duration) {
		_isDoingStun = true;
		float timer = 0f;
		while (timer < duration)
		{
			timer += Time.unscaledDeltaTime;
			yield return null;
		}
		_isDoingStun = false;
	}

	public  float GetCurrentTimeScale() {
		return Time.timeScale;
	}
	public  float GetTargetTimeScale() {
		return targetTimeScale;
	}

	public  bool GetIsTimeScaleZero() {
		return Time.timeScale == 0f;
	}
	
}
