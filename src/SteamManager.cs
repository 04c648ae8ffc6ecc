/*
 * The Steam connection's achievement in progress: the achievement the game is about to award.
 */
public static class SteamManager
{
    public static ACHIEVEMENT_NAMES m_CurrentAchievement = ACHIEVEMENT_NAMES.NONE;
}
