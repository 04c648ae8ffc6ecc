// Job "level rush" from the start: the title's Level Rush button opens the tutorial the first time, then
// the rush screen, which lists the unlocked rushes; choosing one shows its text and starting it plays its first level.
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelRushMenuTests : EngineTest
{
    // Opens Level Rush from the title: the first time shows the tutorial, and back on the title, the rush screen.
    static MenuScreenLevelRush OpenRushScreen()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(60);
        MainMenu menu = MainMenu.Instance();
        menu.OnPressButtonLevelRush();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.LevelRushTutorial, menu.GetCurrentState());
        Assert.True(menu._screenLevelRushTutorial.gameObject.activeInHierarchy);
        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        menu.OnPressButtonLevelRush();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.LevelRush, menu.GetCurrentState());
        return menu._screenLevelRush;
    }

    static string[] Listed(MenuScreenLevelRush screen) =>
        screen.m_levelRushImages.Where(i => i.button.gameObject.activeInHierarchy).Select(i => i.button.buttonTextRef.text).ToArray();

    [Fact]
    public void TheRushScreenListsTheUnlockedRushStartsItAndItsTimeReachesTheBoard()
    {
        MenuScreenLevelRush screen = OpenRushScreen();
        Assert.Equal(new[] { "Red Rush" }, Listed(screen));

        screen.OnSelectRush(LevelRush.LevelRushType.RedRush);
        Assert.Equal("Red's levels in a row on one timer. One hit ends the rush.", screen.infoText.textMeshProUGUI.text);
        screen.OnSelectRush(LevelRush.LevelRushType.All); // the all-levels rush has its own text
        Assert.Equal("Every level in a row on one timer. One hit ends the rush.", screen.infoText.textMeshProUGUI.text);
        screen.OnSelectRush(LevelRush.LevelRushType.RedRush);

        screen.StartLevelRush();
        EngineLoop.Frames(2);
        Assert.Equal(LevelRush.LevelRushType.RedRush, LevelRush.GetCurrentLevelRushType());
        Assert.True(LevelRush.IsHellRush());
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        // Winning both of its levels (Game's win key) completes it: the complete screen shows its total
        // time, and the time goes to the red rush's board.
        WinBothLevels(60);
        Assert.Equal(MainMenu.State.LevelRushComplete, MainMenu.Instance().GetCurrentState());
        MenuScreenLevelRushComplete complete = MainMenu.Instance()._screenLevelRushComplete;
        Assert.Equal("Red Rush", complete._rushName.textMeshProUGUI.text);
        Assert.Equal("00:00:02", complete.timeText.text);
        long total = LevelRush.GetCompletedLevelRushStats().currentTimerMicroseconds;
        Assert.Equal((int)System.Math.Round(total / 1000.0), BoardScore("LR_30Up"));

        // The restart button plays the rush again, and its end shows the complete screen afresh (the best kept).
        complete.OnRestartButtonPressed();
        Assert.Equal(MainMenu.State.LevelRush, MainMenu.Instance().GetCurrentState());
        WinBothLevels(120);
        Assert.Equal(MainMenu.State.LevelRushComplete, MainMenu.Instance().GetCurrentState());
        Assert.Equal("00:00:04", complete.timeText.text);
        Assert.Equal("00:00:02", complete.bestTimeText.text);
    }

    // A hit on the player takes the hell rush's one hit (its health reaches zero): the rush fails when its level
    // is won: the complete screen shows it failed (no time, no CLEARED), nothing is kept as its best or uploaded;
    // the next run clears again, and the screen's back button goes to the campaigns.
    [Fact]
    public void ARushWithNoHealthLeftShowsTheFailedScreenAndKeepsNoBest()
    {
        MenuScreenLevelRush screen = OpenRushScreen();
        LevelRush.UnlockLevelRush(LevelRush.LevelRushType.YellowRush); // one level: its own board, LR_60Up
        screen.OnSelectRush(LevelRush.LevelRushType.YellowRush);
        screen.StartLevelRush();
        EngineLoop.Frames(60);
        Object.FindObjectOfType<MechController>().OnHit(1, Vector3.zero);
        Assert.Equal(0, LevelRush.GetHellRushHealth());
        WinBothLevels(60, 1);
        Assert.Equal(MainMenu.State.LevelRushCompleteFailed, MainMenu.Instance().GetCurrentState());
        MenuScreenLevelRushComplete complete = MainMenu.Instance()._screenLevelRushComplete;
        Assert.True(complete.gameObject.activeInHierarchy);
        Assert.Equal("", complete.timeText.text);
        Assert.Equal("", complete.bestTimeText.text);
        Assert.False(complete.clearedText.activeSelf);
        Assert.False(GameData.instance.yellowRush.levelRushComplete);
        Assert.False(LevelRush.IsLevelRush());
        Assert.Equal(0, BoardScore("LR_60Up")); // no entry on the board

        complete.OnRestartButtonPressed();
        WinBothLevels(120, 1);
        Assert.Equal(MainMenu.State.LevelRushComplete, MainMenu.Instance().GetCurrentState());
        Assert.True(complete.clearedText.activeSelf);
        Assert.Equal("00:00:01", complete.timeText.text);

        complete.OnBackButtonPressed();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Campaign, MainMenu.Instance().GetCurrentState());
        Assert.False(complete.gameObject.activeInHierarchy);
    }

    // A heaven rush has 10 hits: a hit takes one, another while the player is still invincible after it none.
    [Fact]
    public void AHitInAHeavenRushTakesOneOfItsTenHits()
    {
        MenuScreenLevelRush screen = OpenRushScreen();
        LevelRush.UnlockLevelRush(LevelRush.LevelRushType.YellowRush);
        screen.OnSelectRush(LevelRush.LevelRushType.YellowRush);
        screen.OnHardModeToggle(true);
        screen.StartLevelRush();
        EngineLoop.Frames(60);
        MechController mech = Object.FindObjectOfType<MechController>();
        mech.invincibilityTime = 1;
        mech.OnHit(1, Vector3.zero);
        mech.OnHit(1, Vector3.zero);
        Assert.Equal(9, LevelRush.GetHellRushHealth());
    }

    // Wins the rush's levels (two unless told) with Game's win key, each after the given frames.
    static void WinBothLevels(int frames, int levels = 2)
    {
        for (int level = 0; level < levels; level++)
        {
            EngineLoop.Frames(frames);
            UnityEngine.InputSystem.InputDriver.Press("F2");
            EngineLoop.Frame();
            UnityEngine.InputSystem.InputDriver.Release("F2");
        }
        EngineLoop.Frames(5);
    }

    // The player's score on the named board of the Steamworks stand-in.
    static int BoardScore(string board)
    {
        int score = -1;
        var find = CallResult<LeaderboardFindResult_t>.Create((found, failed) =>
        {
            var download = CallResult<LeaderboardScoresDownloaded_t>.Create((entries, f) =>
            {
                SteamUserStats.GetDownloadedLeaderboardEntry(entries.m_hSteamLeaderboardEntries, 0, out LeaderboardEntry_t entry, null, 0);
                score = entry.m_nScore;
            });
            download.Set(SteamUserStats.DownloadLeaderboardEntries(found.m_hSteamLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, 0, 0));
        });
        find.Set(SteamUserStats.FindLeaderboard(board));
        EngineLoop.Frames(3);
        return score;
    }

    // A rush unlocked later (as the code unlocks one) is listed the next time the screen shows; the
    // tutorial, once seen, isn't shown again after a restart.
    [Fact]
    public void AnUnlockedRushIsListedOnTheNextVisitAndTheTutorialOnlyOnce()
    {
        MenuScreenLevelRush screen = OpenRushScreen();
        LevelRush.UnlockLevelRush(LevelRush.LevelRushType.WhiteRush);
        MainMenu.Instance().OnPressBackButton();
        EngineLoop.Frames(30);
        MainMenu.Instance().OnPressButtonLevelRush();
        EngineLoop.Frames(30);
        Assert.Equal(new[] { "Red Rush", "White Rush" }, Listed(screen));

        EngineLoop.Reset();
        ResetGameStatics();
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(60);
        MainMenu.Instance().OnPressButtonLevelRush();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.LevelRush, MainMenu.Instance().GetCurrentState());
    }
}
