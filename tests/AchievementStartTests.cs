// Job "achievements" from the start: a level's first ace medal (Game.CompleteLevel, the win key after
// Game.PlayLevel) counts in the ace medal stat, and its sync grants and stores the first ace medal achievement.
using Steamworks;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class AchievementStartTests : EngineTest
{
    public AchievementStartTests()
    {
        SteamUserStats.ResetAllStats(true);
        SteamAchievements.initialized = SteamAchievements.statsRecieved = false;
        Achievements.achievementProgress.Clear();
        CharacterStats.characterStats.Clear();
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
    }

    static void PlayAndWin(float seconds)
    {
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        Game.Instance._currentPlaythrough.OverrideLevelTimerMicroseconds((long)(seconds * 1000000));
        InputDriver.Press("F2");
        EngineLoop.Frame();
        InputDriver.Release("F2");
        EngineLoop.Frames(10);
    }

    [Fact]
    public void ALevelsFirstAceMedalGrantsTheAchievementOnce()
    {
        // A gold run (25 s) counts nothing; the ace run (5 s) counts one ace medal and grants the achievement.
        PlayAndWin(25f);
        SteamUserStats.GetAchievement(Achievements.A_FIRST_ACE_MEDAL_ID, out bool achieved);
        Assert.False(achieved);
        PlayAndWin(5f);
        SteamUserStats.GetAchievement(Achievements.A_FIRST_ACE_MEDAL_ID, out achieved);
        Assert.True(achieved);
        SteamUserStats.GetStat(Achievements.S_ACE_MEDALS_ID, out int medals);
        Assert.Equal(1, medals);

        // Another ace on the same level counts no second medal.
        PlayAndWin(4f);
        SteamUserStats.GetStat(Achievements.S_ACE_MEDALS_ID, out medals);
        Assert.Equal(1, medals);
    }
}
