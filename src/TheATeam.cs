/*
 * Scene singleton timing the level run; GetTimerString gives it as minutes:seconds.hundredths.
 */
using UnityEngine;

/// <summary>
/// Adds each frame's Time.deltaTime to timer while timerRunning is set, and the last instance to
/// wake becomes the static instance.
/// </summary>
public class TheATeam : MonoBehaviour
{
    public static TheATeam instance;

    public float timer;
    public bool timerRunning = true;

    public void Awake()
    {
        instance = this;
    }

    public void Update()
    {
        if (timerRunning)
            timer += Time.deltaTime;
    }

    public string GetTimerString()
    {
        int minutes = (int)(timer / 60f);
        float seconds = timer - minutes * 60;
        // Parts are truncated, not rounded: timer 125.376 gives minutes 2, seconds 5.376 and
        // hundredths 37, so "02:05.37".
        return minutes.ToString("00") + ":" + ((int)seconds).ToString("00") + "." + ((int)((seconds % 1f) * 100f)).ToString("00");
    }
}
