/*
 * The camera that draws over everything else; it fades the view to black and back (through a
 * full-screen canvas group) for menu transitions.
 */
using System.Collections;
using UnityEngine;

public class PriorityCamera : MonoBehaviour
{
	public static PriorityCamera instance;
	public CanvasGroup _fadeGroup;
	public float fadeFromBlackTime = 0.5f;
	Coroutine _fade;

	public void Awake()
	{
		instance = this;
	}

	public void SetFadeToBlack(float duration)
	{
		Fade(1f, duration);
	}

	public void FadeFromBlack()
	{
		Fade(0f, fadeFromBlackTime);
	}

	void Fade(float target, float duration)
	{
		if (_fadeGroup == null)
			return;
		if (_fade != null)
			StopCoroutine(_fade);
		_fade = StartCoroutine(FadeRoutine(target, duration));
	}

	IEnumerator FadeRoutine(float target, float duration)
	{
		float start = _fadeGroup.alpha;
		for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
		{
			_fadeGroup.alpha = Mathf.Lerp(start, target, t / duration);
			yield return null;
		}
		_fadeGroup.alpha = target;
		_fade = null;
	}
}
