/*
 * The banner that announces a cleared wave: it shows the message until it fades.
 */
using UnityEngine;

public class WaveClearedUI : MonoBehaviour
{
    public const float DISPLAY_TIME = 3f;
    public static WaveClearedUI _instance;
    public string message = "";
    public float _timer;

    /// <summary>
    /// Made on first use: with no instance yet, a new GameObject carrying this component becomes
    /// it, so the scene needs no setup.
    /// </summary>
    public static WaveClearedUI instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("WaveClearedUI").AddComponent<WaveClearedUI>();
            }
            return _instance;
        }
    }

    public void DisplayDefeattypeMessage(string text)
    {
        message = text;
        // Each call restarts the full three seconds, so a newer message replaces the old one with
        // its own full display time.
        _timer = DISPLAY_TIME;
        Debug.Log(text);
    }

    public void Update()
    {
        // Unscaled time keeps the countdown running while the game is paused; the message clears
        // on the frame the timer drops to zero.
        if (_timer > 0f && (_timer -= Time.unscaledDeltaTime) <= 0f)
        {
            message = "";
        }
    }
}
