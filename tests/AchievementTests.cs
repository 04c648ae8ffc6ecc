// Job "achievements": the achievement code sets stats and achievements in the Steamworks stand-in
// through SteamAchievements, which the SteamManager of the boot scene starts and runs callbacks for.
using Steamworks;
using UnityEngine;
using Xunit;

public class AchievementTests : EngineTest
{
    public AchievementTests()
    {
        SteamUserStats.ResetAllStats(true);
        SteamAchievements.initialized = SteamAchievements.statsRecieved = false;
        Achievements.achievementProgress.Clear();
        CharacterStats.characterStats.Clear();
        GS.unlockLevels = false;
        EngineLoop.Build(() =>
        {
            new GameObject("SteamManager").AddComponent<SteamManager>();
            new GameObject("GameOverseer").AddComponent<GameOverseer>();
        });
    }

    // The player standing on the idiot island's trigger counts BLOCKS_STOOD in Steam's stats; another body doesn't.
    [Fact]
    public void StandingOnIdiotIslandCountsTheStat()
    {
        EngineLoop.Build(() =>
        {
            GameObject island = new GameObject("IdiotIsland");
            island.AddComponent<BoxCollider>().isTrigger = true;
            island.AddComponent<IdiotIslandAchievement>();
        });
        foreach (string tag in new[] { "Untagged", "Player" })
        {
            GameObject body = new GameObject(tag) { tag = tag };
            body.transform.position = new Vector3(20f, 0f, 0f);
            body.AddComponent<BoxCollider>();
            body.AddComponent<Rigidbody>();
            EngineLoop.Frames(2);
            body.transform.position = Vector3.zero;
            EngineLoop.Frames(3);
            SteamUserStats.GetStat("BLOCKS_STOOD", out int stood);
            Assert.Equal(tag == "Player" ? 1 : 0, stood);
        }
    }

    // Stats and achievements set before Steam sends the user's stats wait, and are stored once they arrive.
    [Fact]
    public void RequestsWaitForTheStatsAndAreStoredWhenTheyArrive()
    {
        Assert.True(SteamAchievements.initialized);
        Achievements.IncrementAceMedals(storeStats: true);
        SteamUserStats.GetStat(Achievements.S_ACE_MEDALS_ID, out int early);
        Assert.Equal(0, early);

        EngineLoop.Frames(2);
        Assert.True(SteamAchievements.statsRecieved);
        SteamUserStats.GetStat(Achievements.S_ACE_MEDALS_ID, out int medals);
        Assert.Equal(1, medals);

        // The first ace medal's achievement, granted by its sync and kept by StoreStats.
        Assert.True(Achievements.SyncAceMedalAchievements(false));
        CharacterStats.StoreStats();
        SteamUserStats.GetAchievement(Achievements.A_FIRST_ACE_MEDAL_ID, out bool achieved);
        Assert.True(achieved);
        Assert.False(Achievements.SyncAceMedalAchievements(false));
    }

    // Progress kept by index (as the overseer's API reports it) reaches Steam under the achievement's name.
    [Fact]
    public void ProgressKeptByIndexIsStoredUnderItsName()
    {
        EngineLoop.Frames(2);
        Achievements.Initialize();
        Achievements.SetAchievementProgress(Achievements.achievementIDs.IndexOf(Achievements.A_PARRY_ID).ToString(), true);
        CharacterStats.StoreStats();
        SteamUserStats.GetAchievement(Achievements.A_PARRY_ID, out bool achieved);
        Assert.True(achieved);
    }

    // With the level cheats on, the stats don't count.
    [Fact]
    public void CheatsKeepStatsFromCounting()
    {
        EngineLoop.Frames(2);
        GS.unlockLevels = true;
        Achievements.IncrementCollectibles(storeStats: true);
        Assert.Null(CharacterStats.GetStat(Achievements.S_COLLECTIBLES_ID));
        Achievements.IncrementCollectibles(storeStats: true, force: true);
        SteamUserStats.GetStat(Achievements.S_COLLECTIBLES_ID, out int collected);
        Assert.Equal(1, collected);
    }
}
