/*
 * The achievement back end of the overseer: reports which achievements are unlocked, maps an
 * achievement id to its index in Achievements.achievementIDs and reads stats.
 */
using Steamworks;

public class TheAPI
{
    public static TheAPI achievements = new TheAPI();

    public bool[] ExportAchievementProgress()
    {
        Achievements.Initialize();
        bool[] progress = new bool[Achievements.achievementIDs.Count];
        for (int i = 0; i < progress.Length; i++)
        {
            SteamUserStats.GetAchievement(Achievements.achievementIDs[i], out progress[i]);
        }
        return progress;
    }

    public int GetAchievementIndex(string achievementID)
    {
        Achievements.Initialize();
        return Achievements.achievementIDs.IndexOf(achievementID);
    }

    public CharacterStat GetStat(string statID)
    {
        return CharacterStats.GetStat(statID);
    }
}
