// Job "play a level": Game.PlayLevel by id sets the level up (its scene loads, the timer runs); the
// debug win (F2, the F_Custom_2 button) completes it: the medal against the level's times, the best
// time and medal kept and saved, and the results screen shows them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayLevelTests : EngineTest
{
    public PlayLevelTests() => BootToTitle();

    static void BootToTitle()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
    }

    // The win comes on the frame after the timer is set: one frame (1/60 s) later.
    const long OneFrame = 17000;

    static LevelData Level1 => GameData.TryGetLevelData("LVL_level_1");

    // Plays the level for the given seconds of its timer, then wins it with the debug key.
    static void PlayAndWin(float seconds) { Game.Instance.PlayLevel("LVL_level_1", true); WinAfter(seconds, "Level1"); }

    static void WinAfter(float seconds, string scene)
    {
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        Assert.True(SceneManager.GetSceneByName(scene).isLoaded);
        Assert.False(MainMenu.Instance()._screenResults.gameObject.activeSelf);
        Game.Instance._currentPlaythrough.OverrideLevelTimerMicroseconds((long)(seconds * 1000000));
        InputDriver.Press("F2");
        EngineLoop.Frame();
        InputDriver.Release("F2");
        EngineLoop.Frames(60);
    }

    [Fact]
    public void AWinShowsTheResultsAndTheBestTimeIsSavedAcrossARestart()
    {
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        EngineLoop.Frames(60);
        Assert.True(Game.Instance._currentPlaythrough.timer > 0.5f);
        WinAfter(25.5f, "Level1");

        MainMenu menu = MainMenu.Instance();
        var results = (MenuScreenResults)menu._screenResults;
        Assert.Equal(MainMenu.State.Results, menu.GetCurrentState());
        Assert.True(results.gameObject.activeInHierarchy);
        Assert.StartsWith("Level: ", results._resultsScreenLevelTime.text);
        Assert.Equal((int)Medals.Gold, results._medalEarned);
        LevelInfo panel = results.leaderboardsAndLevelInfoRef.levelInfoRef;
        Assert.Equal("00:00:25", panel._levelBestTime.text);
        // Each medal label shows its own time; the ace's is faded (not earned), the gold's and silver's highlighted.
        Assert.Equal("<alpha=#40>( 00:00:20 )<alpha=#FF>", panel._aceMedalTime.text);
        Assert.Contains(">( 00:00:30 )</color>", panel._goldMedalTime.text);
        Assert.Contains(">( 00:00:45 )</color>", panel._silverMedalTime.text);
        long best = Level1.stats._timeBestMicroseconds;
        Assert.InRange(best, 25500000L, 25500000L + OneFrame);

        EngineLoop.Reset();
        ResetGameStatics();
        BootToTitle();
        Assert.Equal(best, Level1.stats._timeBestMicroseconds);
        Assert.Equal((int)Medals.Gold, Level1.stats._medalAchieved);
    }

    // From the title: Continue shows the campaigns; the campaign's button plays its first level.
    [Fact]
    public void TheCampaignButtonPlaysItsFirstLevel()
    {
        MainMenu.Instance().OnPressButtonStartGame();
        EngineLoop.Frames(30);
        MainMenu.Instance()._screenCampaign._campaignButtons[0].DoPlayCampaign();
        WinAfter(10f, "Level1");
        Assert.Equal(MainMenu.State.Results, MainMenu.Instance().GetCurrentState());
        Assert.Equal("Level 1", ((MenuScreenResults)MainMenu.Instance()._screenResults).leaderboardsAndLevelInfoRef.levelInfoRef._levelNameText.text);
    }

    // Ace, gold and silver by the level's times, bronze past them; a slower run keeps the best time and medal.
    [Theory]
    [InlineData(19f, Medals.Ace)]
    [InlineData(44f, Medals.Silver)]
    [InlineData(60f, Medals.Bronze)]
    public void TheMedalFollowsTheLevelsTimesAndASlowerRunKeepsTheBest(float seconds, Medals medal)
    {
        PlayAndWin(seconds);
        Assert.Equal((int)medal, Level1.stats._medalAchieved);
        PlayAndWin(seconds + 100f);
        Assert.Equal((int)medal, Level1.stats._medalAchieved);
        Assert.InRange(Level1.stats._timeBestMicroseconds, (long)(seconds * 1000000), (long)(seconds * 1000000) + OneFrame);
        Assert.InRange(Level1.stats._timeLastMicroseconds, (long)((seconds + 100f) * 1000000), (long)((seconds + 100f) * 1000000) + OneFrame);
    }

    // Job "move" from the start: the level's player (the game's Player) walks with the Move input into the
    // PlayerWinTrigger at the level's end, which wins the level.
    [Fact]
    public void ThePlayerWalkingIntoTheWinTriggerWinsTheLevel()
    {
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        EngineLoop.Frames(10);
        Assert.NotNull(Game.Instance.winAction);

        InputDriver.Press("w");
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction == null, 300));
        InputDriver.Release("w");
        Assert.Same(Object.FindObjectOfType<MechController>().gameObject, Player.instance.gameObject);
        EngineLoop.Frames(10);
        Assert.Equal(MainMenu.State.Results, MainMenu.Instance().GetCurrentState());
        Assert.True(Level1.HasBeenCompleted());
    }

    // The neon rank counts the campaign's gold medals (an ace is its own count), also on a fresh save with
    // no campaign chosen; the results get the rank before and after the win.
    [Fact]
    public void TheResultsGetTheNeonRankFromTheMedalsCounted()
    {
        PlayAndWin(19f);
        Game.Instance.PlayNextArchiveLevel();
        WinAfter(30f, "Level2");
        Assert.Equal(new[] { 0, 0, 1, 1 }, GameData.instance.GetMedalData());
        var results = (MenuScreenResults)MainMenu.Instance()._screenResults;
        Assert.Equal((0, 0), (results._oldRank, results._newRank));
        Assert.Equal((0, 1, 7), (GameData.instance.GetNeonRank(1), GameData.instance.GetNeonRank(4), GameData.instance.GetNeonRank(40)));
    }

    // From the results: restart plays the same level again, next plays the following level in place
    // of this one, and quitting goes back to the title.
    [Fact]
    public void RestartNextAndQuitToTheTitleFromTheResults()
    {
        PlayAndWin(50f);
        Game.Instance.PlayCurrentLevel();
        WinAfter(40f, "Level1");
        Assert.Equal((int)Medals.Silver, Level1.stats._medalAchieved);
        Assert.Equal(MainMenu.State.Results, MainMenu.Instance().GetCurrentState());

        Game.Instance.PlayNextArchiveLevel();
        WinAfter(30f, "Level2");
        Assert.False(SceneManager.GetSceneByName("Level1").isLoaded);
        Assert.Equal((int)Medals.Gold, GameData.TryGetLevelData("LVL_level_2").stats._medalAchieved);

        Game.Instance.QuitToTitle();
        EngineLoop.Frames(120);
        Assert.Equal(MainMenu.State.Title, MainMenu.Instance().GetCurrentState());
        Assert.True(MainMenu.Instance()._screenTitle.gameObject.activeInHierarchy);
        Assert.Null(Game.Instance.GetCurrentLevel());
        Assert.False(SceneManager.GetSceneByName("Level2").isLoaded);
    }

    static void PressEscape()
    {
        InputDriver.Press("Escape");
        EngineLoop.Frame();
        InputDriver.Release("Escape");
        EngineLoop.Frames(5);
    }

    // Escape pauses a level (the pause screen shows) and resumes it; restart and quit to the title are
    // the pause screen's buttons. At the title, where the menu starts, Escape doesn't pause.
    [Fact]
    public void EscapePausesAndResumesALevelAndThePauseRestartsOrQuits()
    {
        MainMenu menu = MainMenu.Instance();
        PressEscape();
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());

        Game.Instance.PlayLevel("LVL_level_1", true);
        EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600);
        Assert.Equal(MainMenu.State.None, menu.GetCurrentState());
        PressEscape();
        Assert.Equal(MainMenu.State.Pause, menu.GetCurrentState());
        Assert.True(menu.GetIsPaused() && menu._screenPause.gameObject.activeInHierarchy);
        // The level's time stands still while paused.
        float timer = Game.Instance._currentPlaythrough.timer;
        EngineLoop.Frames(60);
        Assert.Equal(timer, Game.Instance._currentPlaythrough.timer);
        PressEscape();
        EngineLoop.Frames(60);
        Assert.True(Game.Instance._currentPlaythrough.timer > timer + 0.5f);
        Assert.Equal(MainMenu.State.None, menu.GetCurrentState());
        Assert.False(menu.GetIsPaused() || menu._screenPause.gameObject.activeInHierarchy);

        PressEscape();
        menu.OnPressButtonReplayLevel();
        Game.Instance.PlayCurrentLevel();
        Assert.False(Game.Instance._levelSetup);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance._levelSetup, 600));
        Assert.Equal(MainMenu.State.None, menu.GetCurrentState());

        PressEscape();
        menu.PauseGameFromEventSystem(false);
        Game.Instance.QuitToTitle();
        EngineLoop.Frames(120);
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.False(menu.GetIsPaused());
    }

    // A level id in no campaign is looked up among the internal missions, which hold none: the lookup throws.
    [Fact]
    public void AnUnknownLevelIdThrows()
    {
        Assert.Throws<KeyNotFoundException>(() => Game.Instance.PlayLevel("LVL_nowhere", true));
    }
}
