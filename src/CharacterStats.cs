/*
 * The list of achievement stats: looks stats up by id, adds or replaces them, and hands them to
 * SteamAchievements to be stored.
 */
using System.Collections.Generic;

public static class CharacterStats
{
    public static List<CharacterStat> characterStats = new List<CharacterStat>();

    public static CharacterStat GetStat(string id)
    {
        return characterStats.Find(s => s.id == id);
    }

    public static bool HasStat(string id)
    {
        return GetStat(id) != null;
    }

    public static void AddStat(CharacterStat stat)
    {
        characterStats.RemoveAll(s => s.id == stat.id);
        characterStats.Add(stat);
        SteamAchievements.SetStat(stat.id, stat.value);
        StoreStats();
    }

    public static void AddStatArray(CharacterStat[] stats)
    {
        foreach (CharacterStat stat in stats)
        {
            characterStats.RemoveAll(s => s.id == stat.id);
            characterStats.Add(stat);
            SteamAchievements.SetStat(stat.id, stat.value);
        }
        StoreStats();
    }

    public static void StoreStats()
    {
        foreach (KeyValuePair<string, bool> pair in Achievements.achievementProgress)
        {
            if (pair.Value)
            {
                SteamAchievements.SetAchievement(AchievementName(pair.Key));
            }
        }
        SteamAchievements.StoreStats();
    }

    // Achievements keys its progress by name, or by index in its list where the overseer's API gave the
    // index (SetAchievement, SynAchievementsInternal): Steam is given the name.
    static string AchievementName(string key)
    {
        return int.TryParse(key, out int index) && index >= 0 && index < Achievements.achievementIDs.Count ? Achievements.achievementIDs[index] : key;
    }
}
