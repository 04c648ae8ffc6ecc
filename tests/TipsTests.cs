// Job "tips": TipsManager picks the tips of src/Resources/Tips/TipDatabase whose conditions hold for the level being
// played (LevelProgressManager's level set, the level scene's LevelRefs) and UITipsWindow shows the first one.
using System.Linq;
using UnityEngine;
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

    [Fact]
    public void TheTipsWindowShowsTheTipForTheFirstLevel()
    {
        TipsManager manager = BuildLevel(Levels(), 0);
        UITipsWindow window = null;
        EngineLoop.Build(() =>
        {
            window = new GameObject("Tips").AddComponent<UITipsWindow>();
            window.tipsManager = manager;
            window.tipText = new GameObject("Text").AddComponent<TMPro.TextMeshProUGUI>();
        });
        EngineLoop.Frame();
        window.SetupTips();
        Assert.Equal("Hold fire to empty a card faster.", window.tipText.text);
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
