/*
 * Logs debug messages tagged with their channel; collections are written item by item.
 */
using System.Collections;
using UnityEngine;

public static class DebugService
{
    public static void Log(DebugLogChannel channel, object message, Object context = null)
    {
        string text = message is IEnumerable items && !(message is string) ? string.Join(", ", System.Linq.Enumerable.Cast<object>(items)) : message?.ToString();
        Debug.Log("[" + channel + "] " + text);
    }
}
