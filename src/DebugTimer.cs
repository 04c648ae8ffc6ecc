/*
 * Times a level run in real time: started when the level starts, stopped (cancelled) when the
 * results show, read in nanoseconds, and formatted as minutes:seconds.milliseconds.
 */
using System.Diagnostics;
using UnityEngine;

public class DebugTimer : MonoBehaviour
{
    public static DebugTimer Instance;
    readonly Stopwatch _levelRun = new Stopwatch();

    public void Awake()
    {
        Instance = this;
    }

    public void StartLevelRun() => _levelRun.Restart();

    public void StopLevelRunCancel() => _levelRun.Stop();

    public ulong GetLevelRunTimerDurationNanoseconds() => (ulong)(_levelRun.Elapsed.Ticks * 100);

    public static string GetFormattedTimeString(ulong nanoseconds, string prefix)
    {
        ulong ms = nanoseconds / 1000000UL;
        return prefix + $"{ms / 60000UL:00}:{ms / 1000UL % 60UL:00}.{ms % 1000UL:000}";
    }
}
