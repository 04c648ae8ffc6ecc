/*
 * Stores the achievements granted since the last trigger (Instance is the one manager).
 */
public class AchievementManager
{
    public static AchievementManager Instance = new AchievementManager();

    public void TriggerAchievementEarned() => SteamAchievements.StoreStats();
}
