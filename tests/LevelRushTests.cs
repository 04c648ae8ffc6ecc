// Job "level rush": a rush started as the rush menu starts it plays its levels one after another on one timer;
// completing the last keeps the best time in the rush's LevelRushData and saves it.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelRushTests : EngineTest
{
    readonly LevelData[] levels;

    public LevelRushTests()
    {
        // The boot objects as the start builds them: GameController, MonkiCampaign (its white rush = the
        // levels of GameData.json) and the menu with the rush complete screen.
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        levels = GameData.instance.campaigns[0].missions[0].levels;
        // Each level scene holds the player and the backlog it belongs to.
        foreach (string scene in new[] { "Level1", "Level2", "Level3" })
            SceneManager.RegisterSceneBuilder(scene, () =>
            {
                new GameObject("Player").AddComponent<PlayerLocation>();
                new GameObject("Backlog").AddComponent<BacklogManager>().backlogID = "ARCHIVE";
            });
        LevelRush.ClearLevelRushStats();
    }

    static void LoadSave()
    {
        GameDataManager.m_initializedSaveData = false;
        GameDataManager.saveData = null;
        GameDataManager.LoadGame(() => { });
    }

    // Starts the rush as MenuScreenLevelRush.StartLevelRush does and plays its first level.
    static void StartRush(bool heaven, bool shuffle)
    {
        LevelRush.instance.SetShuffle(shuffle);
        LevelRush.instance.SetLevelRushType(LevelRush.LevelRushType.WhiteRush, heaven);
        LevelRush.instance.StartRush();
    }

    // Plays each level for the given frames and wins it; returns the levels in the order they were played.
    System.Collections.Generic.List<LevelData> PlayAll(int framesPerLevel)
    {
        var played = new System.Collections.Generic.List<LevelData>();
        while (LevelRush.IsLevelRush())
        {
            EngineLoop.Frames(framesPerLevel);
            played.Add(GameController.Instance.levelData);
            Assert.Equal(GameController.Instance.levelData.levelScene.SceneName, SceneManager.GetActiveScene().name);
            GoalConditionVictory.SimulateWinning();
        }
        return played;
    }

    [Fact]
    public void ARushPlaysItsLevelsOnOneTimerAndSavesTheBestTime()
    {
        StartRush(heaven: false, shuffle: false);
        Assert.True(LevelRush.IsHellRush());
        Assert.Equal(levels, PlayAll(60));

        long total = LevelRush.GetCompletedLevelRushStats().currentTimerMicroseconds;
        Assert.InRange(total, 180 * 16666L, 183 * 16667L);
        LevelRushData data = GameData.instance.whiteRush;
        Assert.True(data.levelRushComplete);
        Assert.Equal(-total, data.levelRushCompleytedTime);
        Assert.Equal("ARCHIVE", data.filePosition.name);
        Assert.Equal("C_MAINQUEST", data.backlogFilePosition.campaignName);
        Assert.Equal("M_01", data.backlogFilePosition.levelName);

        // The menu shows the rush complete screen with the rush's name, its total time and the best.
        EngineLoop.Frames(2);
        MenuScreenLevelRushComplete complete = MainMenu.Instance()._screenLevelRushComplete;
        Assert.Equal(MainMenu.State.LevelRushComplete, MainMenu.Instance().GetCurrentState());
        Assert.True(complete.gameObject.activeInHierarchy && complete.clearedText.activeSelf);
        Assert.Equal("White Rush", complete._rushName.textMeshProUGUI.text);
        Assert.Equal(Game.GetTimerFormatted(total), complete.timeText.text);
        Assert.Equal(complete.timeText.text, complete.bestTimeText.text);

        // The best time is read back after a restart.
        EngineLoop.Reset();
        Resources.Load<GameData>("GameData/GameData");
        LoadSave();
        Assert.Equal(-total, GameData.instance.whiteRush.levelRushCompleytedTime);
    }

    [Fact]
    public void ASlowerRunKeepsTheBestTime()
    {
        StartRush(heaven: false, shuffle: false);
        PlayAll(30);
        long best = GameData.instance.whiteRush.levelRushCompleytedTime;

        StartRush(heaven: false, shuffle: false);
        PlayAll(60);
        Assert.True(LevelRush.GetCompletedLevelRushStats().currentTimerMicroseconds > -best);
        Assert.Equal(best, GameData.instance.whiteRush.levelRushCompleytedTime);
    }

    // Heaven mode has ten hits and one miracle less, and completing it unlocks the hell rush (failing it, no
    // health left, unlocks nothing and keeps no best); hell mode has one hit. The heaven red rush has levels of its own.
    [Fact]
    public void HeavenAndHellRushesDifferInHealthMiraclesAndUnlock()
    {
        int miracles = MonkiCampaign.instance.numMiraclesPerMission;
        StartRush(heaven: true, shuffle: false);
        LevelRush.SetHellRushHealth(0);
        GoalConditionVictory.SimulateWinning();
        LevelRush.instance.UpdateLevelRushRank();
        Assert.False(GameData.instance.whiteRush.unlockedHellRush || GameData.instance.whiteRush.levelRushComplete);
        StartRush(heaven: true, shuffle: false);
        Assert.False(LevelRush.IsHellRush());
        Assert.True(HeavenRushManager.Instance.CurrentHeavenRushExists());
        Assert.Equal(10, LevelRush.GetHellRushHealth());
        Assert.Equal(miracles - 1, LevelRush.MiraclesLeft());
        GoalConditionVictory.SimulateWinning();
        Assert.Equal(miracles - 1, LevelRush.MiraclesLeft());
        PlayAll(10);
        Assert.True(GameData.instance.whiteRush.unlockedHellRush);

        StartRush(heaven: false, shuffle: false);
        Assert.True(LevelRush.IsHellRush());
        Assert.False(HeavenRushManager.Instance.CurrentHeavenRushExists());
        Assert.Equal(1, LevelRush.GetHellRushHealth());
        Assert.Equal(miracles, LevelRush.MiraclesLeft());

        // The heaven red rush plays the finale's levels instead of the red ones.
        LevelRush.instance.SetLevelRushType(LevelRush.LevelRushType.RedRush, true);
        LevelRush.instance.StartRush();
        Assert.Same(TheBigFinale.instance.topPerformerAndBig[0], GameController.Instance.levelData);
        Assert.NotSame(MonkiCampaign.instance.redRush[0], GameController.Instance.levelData);
    }

    // A shuffled rush still plays every level once.
    [Fact]
    public void AShuffledRushPlaysEveryLevelOnce()
    {
        StartRush(heaven: false, shuffle: true);
        Assert.True(LevelRush.GetShuffleMode());
        var played = PlayAll(10);
        Assert.Equal(levels.Length, played.Count);
        foreach (LevelData level in levels)
            Assert.Contains(level, played);
    }
}
