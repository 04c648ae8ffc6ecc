// Job "tips": TipsManager picks the tips of src/Resources/Tips/TipDatabase whose conditions hold for the level being
// played (LevelProgressManager's level set, the level scene's LevelRefs) and the menu loading screen's UITipsWindow
// shows the first one when the screen switches it on (from the start: the return to the hub).
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class TipsTests : EngineTest
{
    static LevelData[] Levels() => Resources.Load<GameData>("GameData/GameData").campaigns[0].missions[0].levels;

    // As the loading screen holds the window over a level scene: the level set and the level's refs.
    static TipsManager BuildLevel(LevelData[] levels, int levelIndex)
    {
        TipsManager manager = null;
        EngineLoop.Build(() =>
        {
            new GameObject("LevelProgressManager").AddComponent<LevelProgressManager>().selectedLevelSet =
                new LevelProgressManager.LevelSet { allLevels = levels.ToList() };
            new GameObject("LevelRefs").AddComponent<LevelRefs>().levelID = levelIndex;
            manager = new GameObject("TipsManager").AddComponent<TipsManager>();
            manager.data = new[] { Resources.Load<TipDatabase>("Tips/TipDatabase") };
        });
        return manager;
    }

    // From the start (the README's path): a level played, then the pause screen's return to the hub puts the menu's
    // loading screen up with the tip of the level left (its scene's LevelRefs in the boot scene's level set).
    [Fact]
    public void TheLoadingScreenOfTheReturnToTheHubShowsTheLevelsTip()
    {
        Boot.Start();
        EngineLoop.Frames(180);
        MainMenu menu = MainMenu.Instance();
        foreach ((string level, string tip) in new[] { ("LVL_level_1", "Hold fire to empty a card faster."),
            ("LVL_level_2", "An empty card is discarded and the next one drawn.") })
        {
            Game.Instance.PlayLevel(level, true);
            EngineLoop.Frames(201);
            InputDriver.Press("Escape");
            EngineLoop.Frame();
            InputDriver.Release("Escape");
            EngineLoop.Frames(11);
            ((MenuScreenPause)menu._screenPause)._buttonReturnToHub.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineLoop.Frame();
            Assert.True(menu._screenLoading.tipsWindow.tipText.gameObject.activeInHierarchy);
            Assert.Equal(tip, menu._screenLoading.tipsWindow.tipText.text);
            EngineLoop.Frames(60);
        }
    }

    // Before, on and after a level (by its index in the level set), a boss fight; without a level set no tip holds.
    [Fact]
    public void EachTipHoldsOnTheLevelsItsConditionsName()
    {
        LevelData[] levels = Levels();
        levels[2].combatIntensity = LevelData.CombatIntensity.Boss;
        TipsManager manager = BuildLevel(levels, 2);
        Assert.Equal(new[] { "TIP_ID_BOSS", "TIP_ID_LAST_LEVEL", "TIP_ID_DISCARD" }, manager.GetTips().Select(t => t.GetTip().tipID));

        Object.FindObjectOfType<LevelRefs>().levelID = 1;
        Assert.Equal(new[] { "TIP_ID_DISCARD" }, manager.GetTips().Select(t => t.GetTip().tipID));

        LevelProgressManager.instance = null; // a scene without the level set
        Assert.Empty(manager.GetTips());
    }
}
