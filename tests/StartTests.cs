// Job "start": the boot objects as host/ builds them run Game's initialization to Complete and the menu shows the title.
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    public StartTests()
    {
        // A destroyed singleton blocks Instance for the rest of the process; each test is a fresh start.
        Singleton<Game>.applicationIsQuitting = false;
        GameDataManager.m_initializedSaveData = false;
        GameDataManager.m_initializedPrefs = false;
    }

    [Fact]
    public void BootReachesTheTitleScreen()
    {
        Boot.Start();
        bool complete = false;
        Game.Instance.OnInitializationComplete += () => complete = true;
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Assert.Equal(Game.InitializationState.Complete, Game.Instance._initializationState);
        Assert.True(complete);
        MainMenu menu = MainMenu.Instance();
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.True(menu._screenTitle.gameObject.activeInHierarchy);
    }
}
