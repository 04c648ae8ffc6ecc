/*
 * Full-screen fader over the menus: SetFade fades to black (true) or back (false), and
 * FullScreenFlash flashes the screen white for a moment.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a canvas group and flashes a white image with coroutines timed by unscaled delta time, so
/// both still run when timeScale is zero.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    public static ScreenFader Instance;
    public CanvasGroup _fadeGroup;
    public Image _flashImage;
    public float _fadeTime = 0.5f;
    public float _flashTime = 0.25f;
    Coroutine _fade;

    public void Awake()
    {
        Instance = this;
    }

    public void SetFade(bool fadeToBlack)
    {
        // Stops any running fade first so two fades never fight over the alpha.
        if (_fade != null)
            StopCoroutine(_fade);
        _fade = StartCoroutine(Fade(fadeToBlack ? 1f : 0f));
    }

    public void FullScreenFlash()
    {
        if (_flashImage != null)
            StartCoroutine(Flash());
    }

    IEnumerator Fade(float target)
    {
        if (_fadeGroup == null)
            yield break;
        float start = _fadeGroup.alpha;
        for (float t = 0f; t < _fadeTime; t += Time.unscaledDeltaTime)
        {
            // Example: with a 0.5 s fade, at t = 0.25 the alpha sits halfway between start and
            // target.
            _fadeGroup.alpha = Mathf.Lerp(start, target, t / _fadeTime);
            yield return null;
        }
        // Snaps to the exact target, since the loop ends before t reaches the fade time.
        _fadeGroup.alpha = target;
        _fade = null;
    }

    IEnumerator Flash()
    {
        Color c = Color.white;
        for (float t = 0f; t < _flashTime; t += Time.unscaledDeltaTime)
        {
            c.a = 1f - t / _flashTime;
            _flashImage.color = c;
            yield return null;
        }
        c.a = 0f;
        _flashImage.color = c;
    }
}
