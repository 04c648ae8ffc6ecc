/*
 * Times a level run in real time: started when the level starts, stopped (cancelled) when the
 * results show, read in nanoseconds, and formatted as minutes:seconds.milliseconds.
 */
using UnityEngine;

public class DebugTimer : MonoBehaviour
{
    public static DebugTimer Instance;
    // The engine's realtime clock (seconds) when the run started, and the seconds it ran until stopped.
    double _levelRunStart = -1.0;
    double _levelRunStopped;

    public void Awake()
    {
        Instance = this;
    }

    public void StartLevelRun() => _levelRunStart = Time.realtimeSinceStartupAsDouble;

    public void StopLevelRunCancel()
    {
        if (_levelRunStart >= 0.0) _levelRunStopped = Time.realtimeSinceStartupAsDouble - _levelRunStart;
        _levelRunStart = -1.0;
    }

    public ulong GetLevelRunTimerDurationNanoseconds() =>
        (ulong)((_levelRunStart >= 0.0 ? Time.realtimeSinceStartupAsDouble - _levelRunStart : _levelRunStopped) * 1e9);

    public static string GetFormattedTimeString(ulong nanoseconds, string prefix)
    {
        ulong ms = nanoseconds / 1000000UL;
        return prefix + $"{ms / 60000UL:00}:{ms / 1000UL % 60UL:00}.{ms % 1000UL:000}";
    }
}
