// Job "start": the boot objects as host/ builds them run Game's initialization to Complete and the menu shows the title.
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    public StartTests()
    {
        Restart();
    }

    // A destroyed singleton blocks Instance for the rest of the process; each start is a fresh one.
    static void Restart()
    {
        Singleton<Game>.applicationIsQuitting = false;
        GameDataManager.m_initializedSaveData = false;
        GameDataManager.m_initializedPrefs = false;
        GameDataManager.powerPrefs = null;
    }

    [Fact]
    public void BootReachesTheTitleScreenAndASecondStartDoesToo()
    {
        BootToTitle();
        // The second start reads the save the first one wrote.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataPath, GameDataManager.PLAYERSAVEDATA_KEY)));
        EngineLoop.Reset();
        Restart();
        BootToTitle();
    }

    static void BootToTitle()
    {
        Boot.Start();
        bool complete = false;
        Game.Instance.OnInitializationComplete += () => complete = true;
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Assert.Equal(Game.InitializationState.Complete, Game.Instance._initializationState);
        Assert.True(complete);
        Assert.NotNull(GameDataManager.powerPrefs);
        MainMenu menu = MainMenu.Instance();
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.True(menu._screenTitle.gameObject.activeInHierarchy);
    }
}
