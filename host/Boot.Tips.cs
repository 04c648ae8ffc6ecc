// The tips' part of the scenes: in the boot scene the level set played through (LevelProgressManager: the first
// mission's levels) and the TipsManager over src/Resources/Tips/TipDatabase, which the menu loading screen's tips
// window reads; each level's scene holds its LevelRefs (BuildLevelScene).
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static void BuildTips(MainMenu menu, GameData gameData)
    {
        new GameObject("LevelProgressManager").AddComponent<LevelProgressManager>().selectedLevelSet =
            new LevelProgressManager.LevelSet { allLevels = gameData.campaigns[0].missions[0].levels.ToList() };
        TipsManager manager = new GameObject("TipsManager").AddComponent<TipsManager>();
        manager.data = new[] { Resources.Load<TipDatabase>("Tips/TipDatabase") };
        menu._screenLoading.tipsWindow.tipsManager = manager;
    }
}
