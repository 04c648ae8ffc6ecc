/*
 * Wraps UnityEngine.Debug so logging calls drop out outside debug setups. Conditional("DEBUG")
 * removes each call site when the calling code is compiled without DEBUG. The single-message
 * methods also check Debug.isDebugBuild at run time.
 */
using UnityEngine;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;

/// <summary>
/// Utility class to only log debug messages in debug builds. Release builds of the game will not log anything
/// </summary>
public static class GameDebug
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Conditional("DEBUG")]
    public static void Log(LogType logType, string message, LogOption logOption = LogOption.None)
    {
        // Errors are passed on to LogError. Other types go to LogFormat with the given option and
        // no isDebugBuild check.
        if (logType == LogType.Error) { LogError(message); }
        else
        {
            // The "{0}" format keeps braces inside message from being read as placeholders.
            Debug.LogFormat(logType, logOption, null, "{0}", message);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Conditional("DEBUG")]
    public static void Log(string message)
    {
        if (Debug.isDebugBuild) Debug.Log(message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Conditional("DEBUG")]
    public static void LogWarning(string message)
    {
        if (Debug.isDebugBuild) Debug.LogWarning(message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Conditional("DEBUG")]
    public static void LogError(string message)
    {
        if (Debug.isDebugBuild) Debug.LogError(message);
    }
}
