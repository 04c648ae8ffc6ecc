/*
 * Fades the camera's view to a color and back to clear over a given time (real time, so it also
 * runs while the game is paused). Callbacks registered with RegisterFadeCompleteCallback are called
 * once, when the next fade ends. A UIScreenFader, when one is assigned, shows the fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFadeManager : MonoBehaviour
{
	public static CameraFadeManager _instance;

	public UIScreenFader screenFader;

	public Color fadeColor = Color.black;

	public float opacity;

	public List<Action> _onFadeComplete = new List<Action>();

	public Coroutine _fadeRoutine;

	public static CameraFadeManager instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<CameraFadeManager>();
			if (_instance == null) _instance = new GameObject("CameraFadeManager").AddComponent<CameraFadeManager>();
			return _instance;
		}
	}

	public void RegisterFadeCompleteCallback(Action callback)
	{
		_onFadeComplete.Add(callback);
	}

	public void StartFadingToColor(Color color, float duration)
	{
		fadeColor = color;
		StartFade(1f, duration);
	}

	public void StartFadingToClear(float duration)
	{
		StartFade(0f, duration);
	}

	public void StartFade(float target, float duration)
	{
		if (_fadeRoutine != null) StopCoroutine(_fadeRoutine);
		_fadeRoutine = StartCoroutine(FadeRoutine(target, duration));
	}

	public IEnumerator FadeRoutine(float target, float duration)
	{
		float start = opacity;
		for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
		{
			SetOpacity(Mathf.Lerp(start, target, t / duration));
			yield return null;
		}
		SetOpacity(target);
		_fadeRoutine = null;
		List<Action> callbacks = new List<Action>(_onFadeComplete);
		_onFadeComplete.Clear();
		foreach (Action callback in callbacks) callback?.Invoke();
	}

	public void SetOpacity(float value)
	{
		opacity = value;
		if (screenFader != null)
		{
			screenFader.SetColor(fadeColor);
			screenFader.SetOpacity(value);
		}
	}
}
