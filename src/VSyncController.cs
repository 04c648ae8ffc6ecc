/*
 * Frame pacing: toggles the frame rate cap (vsync) and record mode (a fixed 60 frames a second).
 */
using UnityEngine;

public static class VSyncController
{
    public static bool recordMode;

    public static void ToggleFramerateCap() => QualitySettings.vSyncCount = QualitySettings.vSyncCount == 0 ? 1 : 0;

    public static void ToggleRecordMode()
    {
        recordMode = !recordMode;
        Application.targetFrameRate = recordMode ? 60 : -1;
    }
}
