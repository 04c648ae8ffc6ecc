/*
 * Tells whether the debug cheats that unlock levels are on.
 */
public static class CheatDetection
{
    public static bool CheatsEnabled()
    {
        return GS.unlockLevels;
    }
}
