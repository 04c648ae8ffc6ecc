/*
 * The player's progress through the levels: each level's status, medal, character and best time,
 * the collectibles found and the level rushes revealed, with the totals the menus show.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameProgress : MonoBehaviour
{
    public class GameStatus
    {
        public Dictionary<string, string> levelStatus = new Dictionary<string, string>();
        public Dictionary<string, LevelEndMedalThresholds> levelMedals = new Dictionary<string, LevelEndMedalThresholds>();
        public Dictionary<string, string> levelCharacters = new Dictionary<string, string>();
        public Dictionary<string, float> levelTimes = new Dictionary<string, float>();
        public HashSet<string> collectiblesFound = new HashSet<string>();
        public HashSet<LevelRush.LevelRushType> revealedRushes = new HashSet<LevelRush.LevelRushType>();
    }

    public const string STATUS_UNLOCKED = "unlocked";

    public static GameProgress instance;
    public static bool intro;

    public GameStatus gameStatus = new GameStatus();
    public bool _forceRevealHeavenRush;

    private void Awake()
    {
        instance = this;
    }

    private static int TotalLevels => DataManager.instance != null ? DataManager.instance._levelData.Count : 0;

    public static int GetNumberOfTotalLevels()
    {
        return TotalLevels;
    }

    // A level counts as completed once it has a medal.
    public static int GetNumberOfCompletedLevels()
    {
        return instance.gameStatus.levelMedals.Count;
    }

    public static int GetNumberOfMedals()
    {
        int medals = 0;
        foreach (LevelEndMedalThresholds medal in instance.gameStatus.levelMedals.Values)
            medals += (int)medal;
        return medals;
    }

    public static int GetNumberOfTotalMedals()
    {
        return TotalLevels * (int)LevelEndMedalThresholds.AcePlus;
    }

    public static float CollectibleCompletion()
    {
        return TotalLevels == 0 ? 0f : (float)instance.gameStatus.collectiblesFound.Count / TotalLevels;
    }

    // Sum of the best times (seconds) of the levels, only those completed when asked.
    public static float GetAggregateTime(bool onlyCompleted)
    {
        float total = 0f;
        foreach (KeyValuePair<string, float> time in instance.gameStatus.levelTimes)
        {
            if (!onlyCompleted || instance.gameStatus.levelMedals.ContainsKey(time.Key))
                total += time.Value;
        }
        return total;
    }

    public bool GetUnlockedSidequest()
    {
        return gameStatus.levelStatus.ContainsValue(STATUS_UNLOCKED);
    }

    // A rush's button shows once the rush is unlocked and revealed (the rush screen reveals the unlocked ones when shown).
    public bool IsHeavenRushRevealed(LevelRush.LevelRushType rushType)
    {
        return LevelRush.IsLevelRushUnlocked(rushType) && (_forceRevealHeavenRush || gameStatus.revealedRushes.Contains(rushType));
    }

    public void ForceRevealHeavenRush()
    {
        _forceRevealHeavenRush = true;
    }
}
