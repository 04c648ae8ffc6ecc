// Job "leaderboards" from the start: a level won through Game.PlayLevel uploads its score, and the
// results screen's level panel shows the board (after its connect input) with the player's row.
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class LeaderboardPanelTests : EngineTest
{
    [Fact]
    public void TheResultsPanelShowsTheLevelsBoardWithThePlayersRow()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        // A run of 27 ms (the win comes a frame later): the best on the board the test run shares (its score: half of it).
        Game.Instance._currentPlaythrough.OverrideLevelTimerMicroseconds(10000);
        InputDriver.Press("F2");
        EngineLoop.Frame();
        InputDriver.Release("F2");
        EngineLoop.Frames(60);

        Leaderboards panel = ((MenuScreenResults)MainMenu.Instance()._screenResults).leaderboardsAndLevelInfoRef.leaderboardsRef;
        Assert.Equal("LEADERBOARD_CONNECT", panel.messageText.text);
        Assert.True(panel.messageHolder.activeInHierarchy);
        panel.OnConnectToLeaderboardsPressed();
        EngineLoop.Frames(10);
        Assert.False(panel.messageHolder.activeSelf);
        LeaderboardScore row = panel.createdScores.Select(r => r.GetComponent<LeaderboardScore>()).First();
        Assert.True(row.gameObject.activeInHierarchy);
        Assert.Equal("1", row._ranking.text);
        Assert.Equal("Player", row._username.text);
        Assert.Equal("00:00.013", row._scoreValue.text);
    }
}
