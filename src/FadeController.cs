/*
 * Fades a full-screen canvas group in (to opaque) over fadeTime seconds of unscaled time.
 */
using System.Collections;
using UnityEngine;

public class FadeController : MonoBehaviour
{
    public CanvasGroup fadeGroup;
    public float fadeTime = 1f;

    public void FadeIn()
    {
        StartCoroutine(FadeRoutine(1f));
    }

    private IEnumerator FadeRoutine(float target)
    {
        float start = fadeGroup.alpha;
        for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
        {
            fadeGroup.alpha = Mathf.Lerp(start, target, t / fadeTime);
            yield return null;
        }
        fadeGroup.alpha = target;
    }
}
