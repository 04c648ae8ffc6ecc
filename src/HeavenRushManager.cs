/*
 * The heaven rush: whether one runs (a level rush in heaven mode) and the time a death costs in it.
 */
public class HeavenRushManager
{
    public static HeavenRushManager Instance = new HeavenRushManager();

    public int MS_HEAVEN_RUSH_DEATH_PENALTIES = 10000;

    public bool CurrentHeavenRushExists()
    {
        return LevelRush.IsLevelRush() && !LevelRush.IsHellRush();
    }
}
