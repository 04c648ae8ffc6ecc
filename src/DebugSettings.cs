/*
 * Debug switches: the player cannot lose health while infinitePlayerHealth is on.
 */
public static class DebugSettings
{
    public static bool infinitePlayerHealth;
}
