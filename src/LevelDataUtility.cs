/*
 * Level helpers: the game plays offline when the Steam client is not running.
 */
using Steamworks;

public static class LevelDataUtility
{
    public static bool IsPlayingOffline()
    {
        return !SteamAPI.IsSteamRunning();
    }
}
