// The global neon score screen as the menu scene holds it: its Leaderboards panel (a child of the
// screen, built as the results screen's panel is), which loads the global neon board when it shows
// (its OnEnable asks for a refresh, its OnGUI loads the board).
using UnityEngine;

public static partial class Boot
{
    static void BuildGlobalNeonScore(MainMenu menu)
    {
        MenuScreenGlobalNeonScore screen = menu._screenGlobalNeonScore;
        if (screen == null || screen._leaderboardsRef != null) return;
        screen._leaderboardsRef = Child<Leaderboards>(screen.transform, "Leaderboards");
        BuildLeaderboardsPanel(screen._leaderboardsRef);
        // The scene keeps the screen's object off until the menu shows it.
        screen.gameObject.SetActive(false);
        // The scene's DataManager lists the game's levels, which the screen's completion counts.
        DataManager data = Object.FindObjectOfType<DataManager>(true);
        if (data != null && data._levelData.Count == 0 && GameData.instance != null)
            foreach (CampaignData campaign in GameData.instance.campaigns)
                foreach (MissionData mission in campaign.missions)
                    data._levelData.AddRange(mission.levels);
    }
}
