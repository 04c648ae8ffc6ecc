/*
 * Logging with the object the message is about.
 */
using UnityEngine;

public static class Log
{
    public static void LogError(Object context, string message)
    {
        Debug.LogError(message, context);
    }
}
