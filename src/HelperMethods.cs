/*
 * Shortcuts of the level flow: START_LEVEL starts the level run's timer when the player presses play.
 */
public static class HelperMethods
{
    public static void START_LEVEL()
    {
        if (DebugTimer.Instance != null)
            DebugTimer.Instance.StartLevelRun();
    }
}
