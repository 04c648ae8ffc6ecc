/*
 * Keeps short "sticky" notes about scene objects (the latest per key) for debugging, and logs
 * warnings.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SceneObjectLogger
{
    public static readonly Dictionary<string, string> stickyInfo = new Dictionary<string, string>();

    public static void SetStickyInfo(string key, object info)
    {
        stickyInfo[key] = info?.ToString();
    }

    public static void SetStickyWarning(string key, string warning)
    {
        stickyInfo[key] = warning;
        Debug.LogWarning(key + " " + warning);
    }
}
