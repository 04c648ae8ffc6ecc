// The leaderboards part of the boot scene: the level UI and leaderboards UI singletons the panel
// reads, and the Leaderboards panel of the results screen's level info as the scene holds it: its
// score row prefab, message text and the keys of its messages, a page of ten rows.
using UnityEngine;

public static partial class Boot
{
    static void BuildLeaderboards(MainMenu menu)
    {
        MenuScreenResults results = menu._screenResults as MenuScreenResults;
        if (results == null || results.leaderboardsAndLevelInfoRef == null) return;
        if (Object.FindObjectOfType<LeaderboardsUI>() == null) new GameObject("LeaderboardsUI").AddComponent<LeaderboardsUI>();
        // The level UI keeps its neon ranking panel off until it shows.
        if (Object.FindObjectOfType<IngameUI>() == null) new GameObject("IngameUI").AddComponent<IngameUI>().neonExposureUI.neonRankingPanel.SetActive(false);
        GameManager manager = Object.FindObjectOfType<GameManager>() ?? new GameObject("GameManager").AddComponent<GameManager>();
        if (manager.MedalSprites == null || manager.MedalSprites.Length == 0) manager.MedalSprites = new Sprite[4];
        BuildLeaderboardsPanel(results.leaderboardsAndLevelInfoRef.leaderboardsRef);
        // The rush screen's panel, with its level info.
        LeaderboardsAndLevelInfo rushPanel = menu._screenLevelRush.leaderboardsRef;
        var madeBefore = new System.Collections.Generic.List<Component>(s_Parts);
        s_Parts.Clear();
        Wire(rushPanel, 2);
        s_Parts.AddRange(madeBefore);
        BuildLeaderboardsPanel(rushPanel.leaderboardsRef);
        // The panel's insight part: its bar's eye icon and marks template (one divider), its labels.
        InsightInfo insight = results.leaderboardsAndLevelInfoRef.insightInfoRef;
        if (insight == null) return;
        InsightXpBar bar = insight.insightXpBar ?? (insight.insightXpBar = Child<InsightXpBar>(insight.transform, "InsightXpBar"));
        bar.eyeImage = Child<EvilEye_Icon>(bar.transform, "Eye");
        bar.marksDividerTemplate = Child<Transform>(bar.transform, "MarksTemplate").gameObject;
        Child<Transform>(Child<Transform>(bar.marksDividerTemplate.transform, "Divider"), "Line");
        bar.marksBGDividerTemplate = null;
        foreach (string name in new[] { "insightText_Localized", "ghostText_Localized" })
        {
            TorvaBexLocalizedText label = Child<TorvaBexLocalizedText>(insight.transform, name);
            label.textMeshProUGUI = label.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            Set(insight, name, label);
        }
    }

    static void BuildLeaderboardsPanel(Leaderboards panel)
    {
        panel.simultaneousScoreCount = 10;
        // The score row prefab (kept off screen under an inactive holder; its copies show under the score holder).
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        panel.scoreObject = Child<LeaderboardScore>(prefabs.transform, "Score").gameObject;
        panel.messageText.transform.SetParent(panel.messageHolder.transform, false);
        panel.messageText_Localized = panel.messageText.gameObject.AddComponent<TorvaBexLocalizedText>();
        panel.messageText_Localized.textMeshProUGUI = panel.messageText;
        panel._connectionRequiresInputReplacementPair = new TorvaBexReplacementPair { textToBeReplaced = "{KEY}" };
        panel.loadingMessage = "LEADERBOARD_LOADING";
        panel.errorMessage = "LEADERBOARD_ERROR";
        panel.offlineMessage = "LEADERBOARD_OFFLINE";
        panel.noscoresMessage = "LEADERBOARD_NO_SCORES";
        panel.connectionRequiresInputMessage = "LEADERBOARD_CONNECT";
    }
}
