/*
 * Shows elapsed play time and a smoothed frame rate in a TextMeshPro label. SetShowCounter turns
 * the counter and its child objects on or off. While the counter is on, Update advances the timer
 * every frame and rewrites the label twice a second.
 */
using UnityEngine;
using TMPro;
using System.Runtime.CompilerServices;

public class FPSCounter : MonoBehaviour
{
    // debug timer, displayed as HH:MM:SS
    public float timer, avgFramerate, refresh;
    public string display, displayFPS, displayPlayTime, displayFPSandPlayTime;
    public TextMeshProUGUI m_Text;
    public bool showCounter;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        m_Text = gameObject.GetComponent<TextMeshProUGUI>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetShowCounter(bool show)
    {
        showCounter = show;
        display = "";
        if (m_Text != null) { m_Text.text = display; }

        var nChildren = transform.childCount;
        for (var i = 0; i < nChildren; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(show);
        }

        if (!show) { return; }

        // The play-time clock restarts only when the counter is shown.
        timer = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // GS.ToggleFPSCounter (a console cheat) turns the counter on and off.
        if (showCounter != GS.showFPSCounter) { SetShowCounter(GS.showFPSCounter); }
        if (!showCounter) { return; }

        timer += Time.deltaTime;
        // This is a moving average of frame time, not frame rate: each frame moves 3% of the way
        // toward the latest deltaTime. A steady 0.016 s frame settles near 0.016 and shows as
        // (int)(1/0.016) = 62fps.
        avgFramerate += (Time.deltaTime - avgFramerate) * 0.03f;
        refresh += Time.deltaTime;

        // The text changes only every half second; for example, timer 3725.47 formats as 01h 02m
        // 05.47s.
        if (refresh >= .5f)
        {
            //HOURS:MINUTES:SECONDS:MILISECONDS
            displayPlayTime = "" + ((int)timer / 3600).ToString("00") + "h " + (((int)timer % 3600) / 60).ToString("00") + "m " + ((int)timer % 60).ToString("00") + "." + ((int)((timer - (int)timer) * 100)).ToString("00") + "s";

            // Show FPS
            displayFPS = ((int)(1.0f / avgFramerate)).ToString() + "fps";

            // Combine FPS and Seconds passed
            displayFPSandPlayTime = displayPlayTime + " " + displayFPS;

            // Default is displayFPSandPlayTime
            display = displayFPSandPlayTime;

            m_Text.text = display;

            refresh = 0;
        }

    }
}
