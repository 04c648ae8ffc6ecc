/*
 * The tip window's fade in: the window grows from its top-left corner while it fades in.
 */
using System.Collections;
using UnityEngine;

public partial class OptionsMenuTipWindow
{
	public float fadeInTime = 0.2f;

	public IEnumerator FadeInFromTopLeft()
	{
		for (float t = 0f; t < fadeInTime; t += Time.unscaledDeltaTime)
		{
			windowCanvas.alpha = t / fadeInTime;
			windowCanvas.transform.localScale = Vector3.one * Mathf.Lerp(0.8f, 1f, t / fadeInTime);
			yield return null;
		}
		windowCanvas.alpha = 1f;
		windowCanvas.transform.localScale = Vector3.one;
	}
}
