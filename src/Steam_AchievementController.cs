/*
 * Reads and grants the true ending achievement through Steam's user stats.
 */
using Steamworks;

public static class Steam_AchievementController
{
    public static bool CheckIfTrueEndingCompleted()
    {
        SteamUserStats.GetAchievement(Steam_Connect.TrueEndingKey, out bool achieved);
        return achieved;
    }

    public static void ProgressTrueEnding()
    {
        SteamUserStats.SetAchievement(Steam_Connect.TrueEndingKey);
        SteamUserStats.StoreStats();
    }
}
