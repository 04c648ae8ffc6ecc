// Job "leaderboards": a won level's score is uploaded to its board in the Steamworks stand-in, and the
// Leaderboards panel downloads the board and shows its entries, or its load error.
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class LeaderboardTests : EngineTest
{
    readonly LevelData[] levels;
    Leaderboards panel;

    public LeaderboardTests()
    {
        Resources.Load<GameData>("GameData/GameData");
        // The levels under names of their own: the stand-in's boards live for the whole test run.
        levels = GameData.instance.campaigns[0].missions[0].levels.Select(l =>
        {
            LevelData copy = Object.Instantiate(l);
            copy.levelDisplayName += " " + System.Guid.NewGuid().ToString("N");
            return copy;
        }).ToArray();
        LevelRush.ClearLevelRushStats();
        LeaderboardIntegrationSteam.globalNeonRankingsRequest = false;
        // The boot scene's controller and Steam connection; the menu's panel, its screen and the level's UI.
        EngineLoop.Build(() =>
        {
            new GameObject("GameController").AddComponent<GameController>().gameData = GameData.instance;
            new GameObject("SteamManager").AddComponent<SteamManager>();
            new GameObject("LeaderboardsUI").AddComponent<LeaderboardsUI>();
            // The level UI keeps its neon ranking panel off until it shows.
            new GameObject("IngameUI").AddComponent<IngameUI>().neonExposureUI.neonRankingPanel.SetActive(false);
            new GameObject("GameManager").AddComponent<GameManager>().MedalSprites = new Sprite[4];
            panel = new GameObject("Leaderboards").AddComponent<Leaderboards>();
            panel.simultaneousScoreCount = 10;
            GameObject row = new GameObject("Score");
            row.AddComponent<LeaderboardScore>();
            row.SetActive(false);
            panel.scoreObject = row;
            panel.messageText_Localized = panel.messageText.gameObject.AddComponent<TorvaBexLocalizedText>();
            panel.messageText_Localized.textMeshProUGUI = panel.messageText;
            panel._connectionRequiresInputReplacementPair = new TorvaBexReplacementPair();
            panel.loadingMessage = "LEADERBOARD_LOADING";
            panel.errorMessage = "LEADERBOARD_ERROR";
        });
    }

    // Plays the level for the given frames and wins it.
    void PlayAndWin(LevelData level, int frames)
    {
        GameController.Instance.LoadLevel(level);
        EngineLoop.Frames(frames + 1);
        GoalConditionVictory.SimulateWinning();
        EngineLoop.Frames(5);
    }

    LeaderboardScore[] Rows() => panel.createdScores.Select(r => r.GetComponent<LeaderboardScore>()).ToArray();

    [Fact]
    public void AWonLevelsScoreIsUploadedAndShownOnThePanel()
    {
        PlayAndWin(levels[0], 120);
        panel.SetLevel(levels[0], false, isResultOfConnectionInput: true);
        Assert.Equal("LEADERBOARD_LOADING", panel.messageText.text);
        EngineLoop.Frames(10);

        // The score the code defines: half the level time (no loops, hit points or undo) in milliseconds.
        LeaderboardScore row = Assert.Single(Rows());
        Assert.Equal("1", row._ranking.text);
        Assert.Equal("Player", row._username.text);
        Assert.Equal("00:01.008", row._scoreValue.text);
        Assert.True(panel.scoreHolderTransform.gameObject.activeSelf);
        Assert.False(panel.messageHolder.activeSelf);
        Assert.Equal(1, panel.GetUserRanking());
    }

    // The player's entry shows as a new best while its rank is the best it has had: rank 1 on one board, then
    // rank 3 on the next is no new best.
    [Fact]
    public void OnlyTheBestRankShowsAsANewBest()
    {
        panel.scoreObject.GetComponent<LeaderboardScore>().newBestScoreColor = Color.red;
        PlayAndWin(levels[0], 120);
        panel.SetLevel(levels[0], false, isResultOfConnectionInput: true);
        EngineLoop.Frames(10);
        Assert.Equal(Color.red, Assert.Single(Rows())._ranking.color);

        PlayAndWin(levels[1], 120);
        string board = Leaderboards.GetLeaderboardNameForLevelData(levels[1]);
        for (int i = 1; i <= 2; i++)
            SteamCommunity.PostScore(SteamCommunity.AddUser("Rival " + i), board, i * 100);
        panel.SetLevel(levels[1], false, isResultOfConnectionInput: true);
        EngineLoop.Frames(10);
        LeaderboardScore player = Rows()[2];
        Assert.Equal("3", player._ranking.text);
        Assert.NotEqual(Color.red, player._ranking.color);
    }

    // A board the player has no entry on shows the load error (the panel's own message for a failed load).
    [Fact]
    public void ABoardWithoutThePlayersEntryShowsTheLoadError()
    {
        panel.SetLevel(levels[2], false, isResultOfConnectionInput: true);
        EngineLoop.Frames(10);
        Assert.Empty(Rows());
        Assert.Equal("CONNECT_TO_PERIPHERAL_RANKING_FLAG", panel.messageText.text);
    }

    // A slower run keeps the best score on the board; the friends button shows the friends' entries.
    [Fact]
    public void ASlowerRunKeepsTheBestAndFriendsShowTheirEntries()
    {
        PlayAndWin(levels[1], 60);
        PlayAndWin(levels[1], 240);
        panel.SetLevel(levels[1], false, isResultOfConnectionInput: true);
        EngineLoop.Frames(10);
        Assert.Equal("00:00.508", Assert.Single(Rows())._scoreValue.text);

        panel.OnFriendsButtonPressed();
        EngineLoop.Frames(10);
        Assert.True(panel.friendsFilter);
        Assert.Single(LeaderboardIntegrationSteam.Instance.friendScoreEntries);
        Assert.Equal("Player", Assert.Single(Rows())._username.text);
        panel.OnGlobalButtonPressed();
        Assert.False(panel.friendsFilter);
    }

    // With 24 other players on the board (two of them friends), the panel shows 10 entries a page: the arrows
    // step a page on and back, the first and last page buttons go to the ends (no row logged as not correct);
    // the friends button shows the player and its friends with their global ranks.
    [Fact]
    public void ThePanelPagesThroughOtherPlayersAndFiltersFriends()
    {
        PlayAndWin(levels[0], 120); // 1008 ms: rank 11
        string board = Leaderboards.GetLeaderboardNameForLevelData(levels[0]);
        for (int i = 1; i <= 24; i++)
            SteamCommunity.PostScore(SteamCommunity.AddUser("Rival " + i, friend: i == 3 || i == 20), board, i * 100);
        var logs = new System.Collections.Generic.List<string>();
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
        panel.SetLevel(levels[0], false, isResultOfConnectionInput: true);
        EngineLoop.Frames(10);
        Assert.Equal("1 10", Ranks());
        Assert.Equal("Rival 1", Rows()[0]._username.text);

        panel.OnRightArrowPressed();
        EngineLoop.Frames(5);
        Assert.Equal("11 20", Ranks());
        Assert.Equal("Player", Rows()[0]._username.text);
        panel.OnRightArrowPressed();
        EngineLoop.Frames(5);
        Assert.Equal("21 25", Ranks());
        panel.OnRightArrowPressed(); // no page after the last
        EngineLoop.Frames(5);
        Assert.Equal("21 25", Ranks());
        panel.OnLeftArrowPressed();
        EngineLoop.Frames(5);
        Assert.Equal("11 20", Ranks());
        panel.OnLastPageButtonPressed();
        EngineLoop.Frames(5);
        Assert.Equal("16 25", Ranks());
        panel.OnFirstPageButtonPressed();
        EngineLoop.Frames(5);
        Assert.Equal("1 10", Ranks());
        Assert.DoesNotContain("LEADERBOARD DATA NOT CORRECT!", logs); // each row has the rank its place on the page says

        panel.OnFriendsButtonPressed();
        EngineLoop.Frames(10);
        Assert.Equal(new[] { "Rival 3", "Player", "Rival 20" }, Rows().Select(r => r._username.text));
        Assert.Equal(new[] { "3", "11", "21" }, Rows().Select(r => r._ranking.text));
    }

    // The friends filter chosen first: the arrows page through the friends' entries, with no global page downloaded.
    [Fact]
    public void TheArrowsPageTheFriendsEntriesUnderTheFriendsFilter()
    {
        string board = Leaderboards.GetLeaderboardNameForLevelData(levels[0]);
        SteamCommunity.PostScore(SteamUser.GetSteamID(), board, 1008);
        for (int i = 1; i <= 24; i++)
            SteamCommunity.PostScore(SteamCommunity.AddUser("Rival " + i, friend: i == 3 || i == 20), board, i * 100);
        panel.currentLevelData = levels[0];
        panel.OnFriendsButtonPressed();
        EngineLoop.Frames(10);
        panel.OnRightArrowPressed();
        panel.OnLeftArrowPressed();
        EngineLoop.Frames(5);
        Assert.Equal(new[] { "3", "11", "21" }, Rows().Select(r => r._ranking.text));
    }

    // The first and last rank of the page shown.
    string Ranks() => Rows().First()._ranking.text + " " + Rows().Last()._ranking.text;

    // The global neon boards exist for the difficulties Easy to Hard; another difficulty loads none.
    [Theory]
    [InlineData(MainModeSelectScreen.DifficultyMode.Hard, LeaderboardState.LEADERBOARD_READY)]
    [InlineData(MainModeSelectScreen.DifficultyMode.Casual, LeaderboardState.LEADERBOARD_NONE)]
    public void GlobalNeonBoardsFollowTheDifficulty(MainModeSelectScreen.DifficultyMode difficulty, LeaderboardState state)
    {
        MainModeSelectScreen.SelectedDifficulty = difficulty;
        LeaderboardIntegrationSteam.currentLeaderboard = new SteamLeaderboard_t();
        LeaderboardIntegrationSteam.loadingLeaderboard = false;
        LeaderboardIntegrationSteam.SetupLeaderboardForGlobalRankings(panel);
        EngineLoop.Frames(3);
        Assert.Equal(state, LeaderboardIntegrationSteam.Instance.GetLeaderboardState());
    }
}
