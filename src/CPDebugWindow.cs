/*
 * The in-game debug window's log: writes a line to the debug log.
 */
using UnityEngine;

public static class CPDebugWindow
{
    public static void Log(string message)
    {
        Debug.Log("[CPDebugWindow] " + message);
    }
}
