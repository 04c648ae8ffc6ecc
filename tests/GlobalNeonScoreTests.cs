// Job "leaderboards": the global neon score screen (MainMenu's GlobalNeonScore state, which nothing in the
// code enters: the test enters it as its caller would) shows the completion of the player's progress, and its
// panel loads the global neon board of the selected difficulty when it shows (OnGUI) and on its global button.
using UnityEngine;
using Xunit;

public class GlobalNeonScoreTests : EngineTest
{
    public GlobalNeonScoreTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
    }

    // One gold of the four levels: a quarter of the levels' 75%, 3 of 20 medal points of their 15%: 21%.
    // The player has no entry on the Easy board (nothing in the code uploads one), so the panel shows the
    // load error and the screen's rank stops loading.
    [Fact]
    public void TheScreenShowsTheCompletionAndTheNeonBoardsLoadResult()
    {
        GameProgress.instance.gameStatus.levelMedals["LVL_level_1"] = LevelEndMedalThresholds.Gold;
        MainModeSelectScreen.SelectedDifficulty = MainModeSelectScreen.DifficultyMode.Easy;
        MainMenu.Instance().SetState(MainMenu.State.GlobalNeonScore);
        EngineLoop.Frames(10);
        MainModeSelectScreen.SelectedDifficulty = null;

        MenuScreenGlobalNeonScore screen = MainMenu.Instance()._screenGlobalNeonScore;
        Assert.Equal("21%", screen.gameCompletionPercentage.text);
        Assert.Equal("19%", screen.levelsCompletionPercentage.text);
        Assert.Equal("GN_GNA0", Steamworks.SteamUserStats.GetLeaderboardName(LeaderboardIntegrationSteam.currentLeaderboard));
        Assert.Equal("CONNECT_TO_PERIPHERAL_RANKING_FLAG", screen._leaderboardsRef.messageText.text);
        Assert.False(screen.loadingRankText.gameObject.activeSelf);
        Assert.True(screen.ranking.gameObject.activeSelf);

        // In the global neon mode, the global button loads the board of the difficulty now selected.
        screen._leaderboardsRef.globalNeonRankings = true;
        MainModeSelectScreen.SelectedDifficulty = MainModeSelectScreen.DifficultyMode.Hard;
        screen._leaderboardsRef.OnGlobalButtonPressed();
        EngineLoop.Frames(10);
        MainModeSelectScreen.SelectedDifficulty = null;
        Assert.Equal("GN_GNA2", Steamworks.SteamUserStats.GetLeaderboardName(LeaderboardIntegrationSteam.currentLeaderboard));
    }
}
