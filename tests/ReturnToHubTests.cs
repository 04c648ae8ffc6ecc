// Leaving a level: the level's scene is the active one while it plays (LevelData.sceneIndex: where it lies
// among the loaded scenes), so its HUD's UI cards go with it when the game quits to the title; and the
// results' and pause screens' return to the hub (MainMenu.OnPressButtonReturnToHub) and the loading screen it puts up.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ReturnToHubTests : EngineTest
{
    public ReturnToHubTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
    }

    // The loading screen held up moves its progress along its lines and starts again at the first.
    [Fact]
    public void TheLoadingScreenHeldUpKeepsItsProgressOnItsLines()
    {
        MenuScreenLoading loading = MainMenu.Instance()._screenLoading;
        loading.Enable();
        EngineLoop.Frames(120);
        Assert.InRange(loading.m_levelIndex, 0, loading.m_lines.Length - 1);
    }

    // The second play finds the level at another place among the loaded scenes (the quit reloads the menu scene).
    [Fact]
    public void TheLevelSceneIsActiveAndQuittingLeavesNoHudCards()
    {
        for (int play = 0; play < 2; play++)
        {
            Game.Instance.PlayLevel("LVL_level_1", true);
            Assert.True(EngineLoop.RunUntil(() => Game.Instance._levelSetup, 600));
            EngineLoop.Frames(30);
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
            UICard[] cards = Object.FindObjectsOfType<UICard>();
            Assert.Equal(4, cards.Length);
            Assert.All(cards, c => Assert.Equal("Level1", c.gameObject.scene.name));
            Game.Instance.QuitToTitle();
            EngineLoop.Frames(200);
            Assert.Equal(MainMenu.State.Title, MainMenu.Instance().GetCurrentState());
            Assert.Empty(Object.FindObjectsOfType<UICard>());
        }
    }

    // The results' and the pause screen's return-to-hub buttons: the menu's part hides the screen and puts the
    // loading screen up, the game's reloads the menu scene (the title state, the loading screen hidden) and unloads the level.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ReturnToTheHubFromTheResultsAndThePause(bool fromResults)
    {
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        MainMenu menu = MainMenu.Instance();
        if (fromResults) Game.Instance.winAction(); else menu.PauseGame(true);
        EngineLoop.Frames(60);
        Assert.Equal(fromResults ? MainMenu.State.Results : MainMenu.State.Pause, menu.GetCurrentState());
        UnityEngine.UI.Button button = fromResults ? ((MenuScreenResults)menu._screenResults)._buttonReturnToHub.buttonRef
            : ((MenuScreenPause)menu._screenPause)._buttonReturnToHub.GetComponent<UnityEngine.UI.Button>();
        // The shipped levels are story levels, whose results hide the button (a standalone level's show it).
        Assert.Equal(!fromResults, button.gameObject.activeInHierarchy);
        button.onClick.Invoke();
        Assert.True(menu._screenLoading.gameObject.activeSelf);
        Assert.False(ScreenControlInput.Instance()._controls.activeSelf);
        EngineLoop.Frames(60);
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.True(menu._screenTitle.gameObject.activeSelf);
        Assert.False(menu._screenLoading.gameObject.activeSelf);
        Assert.False(SceneManager.GetSceneByName("Level1").isLoaded);
        Assert.Equal(1f, Time.timeScale);
    }
}
