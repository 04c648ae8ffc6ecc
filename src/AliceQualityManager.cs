/*
 * Switches the graphics quality level (performance mode).
 */
using UnityEngine;

public static class AliceQualityManager
{
    public static void ChangeQuality(int level) => QualitySettings.SetQualityLevel(level);
}
