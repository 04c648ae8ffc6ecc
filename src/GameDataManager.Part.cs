/*
 * The other half of GameDataManager: the level stats view, applying the input and accessibility
 * prefs, and the publisher's cloud copy of the save.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class GameDataManager
{
    public static ControlType controlType;

    // The stats with their summary slots filled: medals[0] the best time (centiseconds), medals[1] the medal.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LevelStats GetLevelInformations(LevelStats stats)
    {
        if (stats == null) return new LevelStats();
        if (stats.medals == null || stats.medals.Length < 2) stats.medals = new int[2];
        stats.medals[0] = (int)Utils.ConvertMicrosecondsToCentiseconds(stats._timeBestMicroseconds);
        stats.medals[1] = stats._medalAchieved;
        return stats;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyInputControlType(ControlType type)
    {
        controlType = type;
    }

    // The prefs keep no accessibility option yet, so the accessible-text switch
    // (UpdateManager.AccessibilityText) keeps the value the options screen gave it.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyAccessibilityPrefs()
    {
    }

    // This build has no publisher cloud: the local files are the only copy.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SavePublisherCloud()
    {
        Debug.Log("GameDataManager :: no publisher cloud, save kept locally");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteSavePublisherCloud()
    {
        Debug.Log("GameDataManager :: no publisher cloud, nothing to delete");
    }
}
