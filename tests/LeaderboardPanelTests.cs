// Job "leaderboards" from the start: a level won through Game.PlayLevel uploads its score, and the
// results screen's level panel shows the board (after its connect input) with the player's row.
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class LeaderboardPanelTests : EngineTest
{
    public LeaderboardPanelTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
    }

    static void PressWin()
    {
        InputDriver.Press("F2");
        EngineLoop.Frame();
        InputDriver.Release("F2");
    }

    static LeaderboardScore FirstRow(Leaderboards panel) => panel.createdScores.Select(r => r.GetComponent<LeaderboardScore>()).First();

    [Fact]
    public void TheResultsPanelShowsTheLevelsBoardWithThePlayersRow()
    {
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        PressWin();
        EngineLoop.Frames(60);

        Leaderboards panel = ((MenuScreenResults)MainMenu.Instance()._screenResults).leaderboardsAndLevelInfoRef.leaderboardsRef;
        Assert.Equal("LEADERBOARD_CONNECT", panel.messageText.text);
        Assert.True(panel.messageHolder.activeInHierarchy);
        panel.OnConnectToLeaderboardsPressed();
        EngineLoop.Frames(10);
        Assert.False(panel.messageHolder.activeSelf);
        LeaderboardScore row = FirstRow(panel);
        Assert.True(row.gameObject.activeInHierarchy);
        Assert.Equal("1", row._ranking.text);
        // The score is the board's best for the player, which the test run's other wins share.
        Assert.Equal("Player", row._username.text);
    }

    // The rush screen's panel shows the running rush's board (found by its name: the violet rush's
    // `LR_45Up`, which no other test uses) with the time a completed run of it uploaded.
    [Fact]
    public void TheRushScreensPanelShowsTheRunningRushsBoard()
    {
        LevelRush.instance.SetLevelRushType(LevelRush.LevelRushType.VioletRush, false);
        LevelRush.instance.RestartRush();
        EngineLoop.Frames(60);
        PressWin();
        EngineLoop.Frames(5);
        Assert.Equal(MainMenu.State.LevelRushComplete, MainMenu.Instance().GetCurrentState());
        LevelRush.instance.RestartRush();
        EngineLoop.Frames(5);

        LeaderboardsAndLevelInfo info = MainMenu.Instance()._screenLevelRush.leaderboardsRef;
        info.SetModeLevelRush(LevelRush.LevelRushType.VioletRush, false);
        EngineLoop.Frames(10);
        Assert.True(info.GetInBoundState());
        info.leaderboardsRef.OnConnectToLeaderboardsPressed();
        EngineLoop.Frames(10);
        LeaderboardScore row = FirstRow(info.leaderboardsRef);
        Assert.Equal("Player", row._username.text);
        Assert.Equal("00:01.000", row._scoreValue.text);
        LevelRush.ClearLevelRushStats();
    }
}
