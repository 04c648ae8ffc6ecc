// Job "environment and effects", the parts the start joins: the level's environment shown by the
// EnvironmentManager, the CRT effect following the menu's states; and the effects a level's scene holds.
using UnityEngine;
using Xunit;

public class EffectsTests : EngineTest
{
    public EffectsTests()
    {
        Singleton<EnvironmentManager>.applicationIsQuitting = false;
        Singleton<EnvironmentManager>._instance = null;
    }

    // A level played from the start registers its scene's environment (its Setup) and shows it; the next
    // level's load clears the last one's.
    [Fact]
    public void ALevelFromTheStartShowsItsEnvironment()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EnvironmentManager manager = EnvironmentManager.Instance;
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance._levelSetup && manager._environmentDict.ContainsKey("Level1"), 600));
        Setup first = manager._environmentDict["Level1"];
        Assert.True(first.gameObject.activeInHierarchy);

        Game.Instance.PlayLevel("LVL_level_2", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance._currentLevel.levelID == "LVL_level_2" && Game.Instance._levelSetup, 600));
        Assert.Equal(new[] { "Level2" }, manager._environmentDict.Keys);
        Assert.True(manager._environmentDict["Level2"].gameObject.activeInHierarchy);
    }

    // Only the active scene's environment is on; a scene registered again replaces (destroys) its old one;
    // a scene with none is an error.
    [Fact]
    public void OnlyTheActiveEnvironmentIsOnAndAReregisteredOneReplacesTheOld()
    {
        EnvironmentManager manager = null;
        Setup a = null, b = null, again = null;
        EngineLoop.Build(() =>
        {
            manager = new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
            a = new GameObject("A").AddComponent<Setup>();
            b = new GameObject("B").AddComponent<Setup>();
        });
        manager.OnLoadLevel();
        manager.RegisterEnvironment("A", a);
        manager.RegisterEnvironment("B", b);
        manager.SetActiveScene("B");
        Assert.False(a.gameObject.activeSelf);
        Assert.True(b.gameObject.activeSelf);

        EngineLoop.Build(() => again = new GameObject("B2").AddComponent<Setup>());
        manager.RegisterEnvironment("B", again);
        EngineLoop.Frame();
        Assert.False(b);
        manager.SetActiveScene("C");
        Assert.False(again.gameObject.activeSelf);
    }

    // The CRT effect (OnDuringMenu, on the menu's CRT camera) turns on when play gives way to a menu
    // screen (the pause) and off when play resumes.
    [Fact]
    public void TheCRTEffectIsOnDuringThePauseAndOffInPlay()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        CRTEffectController crt = MainMenu.Instance().CRTCamera.GetComponent<CRTEffectController>();
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => MainMenu.Instance()._currentState == MainMenu.State.None, 600));
        Assert.False(crt._crtOn);
        Assert.Equal(CRTEffectController.RENDERER_INDEX_CRT_OFF, crt.camData.rendererIndex);

        MainMenu.Instance().PauseGame(true);
        Assert.True(crt._crtOn);
        Assert.Equal(CRTEffectController.RENDERER_INDEX_CRT_ON, crt.camData.rendererIndex);
        MainMenu.Instance().PauseGame(false);
        Assert.False(crt._crtOn);
    }
}
