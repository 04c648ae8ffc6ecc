/*
 * Bridge to the platform's user stats: reads and writes integer stats by name.
 */
using Steamworks;

public static class AetherBridge
{
    public static bool IsInitialized { get { return SteamAPI.IsSteamRunning(); } }

    public static int Int(string statName)
    {
        int value;
        SteamUserStats.GetStat(statName, out value);
        return value;
    }

    public static void Int(string statName, int value)
    {
        SteamUserStats.SetStat(statName, value);
        SteamUserStats.StoreStats();
    }
}
