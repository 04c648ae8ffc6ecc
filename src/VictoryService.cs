/*
 * Ends a mission; the dev mode ending skips the results.
 */
public static class VictoryService
{
    public static bool endedInDevMode;

    public static void EndMissionDevMode() => endedInDevMode = true;
}
