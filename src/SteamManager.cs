/*
 * The Steam connection: starts the Steam API when the boot scene loads (and the achievements'
 * request for the user's stats), delivers Steam's callbacks and call results each frame, and shuts
 * the API down with the scene. m_CurrentAchievement is the achievement the game is about to award.
 */
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static ACHIEVEMENT_NAMES m_CurrentAchievement = ACHIEVEMENT_NAMES.NONE;
    public static bool Initialized;

    private void Awake()
    {
        Initialized = SteamAPI.Init();
        if (Initialized)
        {
            SteamAchievements.Initialize();
        }
    }

    private void Update()
    {
        if (Initialized)
        {
            SteamAPI.RunCallbacks();
        }
    }

    private void OnDestroy()
    {
        if (Initialized)
        {
            SteamAPI.Shutdown();
            Initialized = false;
        }
    }
}
