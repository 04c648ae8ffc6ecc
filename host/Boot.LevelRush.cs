// The level rush part of the boot and menu scenes: the campaign's rush level lists (MonkiCampaign),
// the progress and menu managers the rush screen calls, and the rush screen's children: one button
// and image per rush, the info text, the leaderboard panel it slides in and out; the tutorial's text
// and the complete screen's rush name and banner.
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static readonly (LevelRush.LevelRushType type, string field, string label)[] RushButtons =
    {
        (LevelRush.LevelRushType.RedRush, "red", "RED"), (LevelRush.LevelRushType.YellowRush, "yellow", "YELLOW"),
        (LevelRush.LevelRushType.VioletRush, "violet", "VIOLET"), (LevelRush.LevelRushType.WhiteRush, "heaven", "WHITE"),
        (LevelRush.LevelRushType.MikeyRush, "mikey", "MIKEY"),
    };

    static MainMenu s_RushMenu;
    static LevelData[] s_RushLevels;

    /// <summary>A level scene holds the player's location and the backlog a rush's best run is filed under:
    /// where the scene as built has none, they are added when it loads (while this start's menu lives).</summary>
    static void AddLevelParts(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        if (s_RushMenu == null || !s_RushLevels.Any(l => l.levelScene.SceneName == scene.name)) return;
        if (PlayerLocation.instance == null) new GameObject("Player").AddComponent<PlayerLocation>();
        if (BacklogManager.instance == null) new GameObject("Backlog").AddComponent<BacklogManager>().backlogID = "ARCHIVE";
    }

    /// <summary>Builds the rush parts of the boot scene (and its Steam part, Boot.Steam.cs); called inside Start's Build.</summary>
    static void BuildLevelRush(MainMenu menu, GameData gameData)
    {
        BuildSteam();
        // The scene's rush level lists: the white rush holds every level but the boss fight, the red the first two, violet and yellow one each.
        MonkiCampaign campaign = Object.FindObjectOfType<MonkiCampaign>() ?? new GameObject("MonkiCampaign").AddComponent<MonkiCampaign>();
        LevelData[] levels = gameData.campaigns.SelectMany(c => c.missions).SelectMany(m => m.levels).ToArray();
        campaign.whiteRush = levels.Where(l => !l.isBossFight).ToArray();
        campaign.redRush = levels.Take(2).ToArray();
        campaign.violetRush = levels.Skip(1).Take(1).ToArray();
        campaign.yellowRush = levels.Skip(2).Take(1).ToArray();
        s_RushMenu = menu;
        s_RushLevels = levels;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= AddLevelParts;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += AddLevelParts;
        // The heaven red rush's levels (as many as the red rush's).
        TheBigFinale finale = Object.FindObjectOfType<TheBigFinale>() ?? new GameObject("TheBigFinale").AddComponent<TheBigFinale>();
        finale.topPerformerAndBig = levels.Skip(1).Take(2).ToArray();
        if (Object.FindObjectOfType<GameProgress>() == null) new GameObject("GameProgress").AddComponent<GameProgress>();
        if (Object.FindObjectOfType<MenuManager>(true) == null) new GameObject("MenuManager").AddComponent<MenuManager>();
        // The sound manager the failed rush's screen moves the mix with.
        if (Object.FindObjectOfType<SoundManager>() == null) new GameObject("SoundManager").AddComponent<SoundManager>();
        // The rush tutorial's text.
        Localized(Child<TMPro.TextMeshProUGUI>(menu._screenLevelRushTutorial.transform, "Text"), "Interface/RUSH_TUTORIAL").text =
            "Level Rush: play a rush's levels in a row on one timer.";
        // The rush complete screen's rush name and its "cleared" banner.
        MenuScreenLevelRushComplete complete = menu._screenLevelRushComplete;
        complete._rushName = Localized(Child<TMPro.TextMeshProUGUI>(complete.transform, "RushName"), "").GetComponent<TorvaBexLocalizedText>();
        complete._rushName.transform.SetAsFirstSibling();
        Child<TMPro.TextMeshProUGUI>(complete.clearedText.transform, "Text").text = "CLEARED";

        MenuScreenLevelRush screen = menu._screenLevelRush;
        Transform t = screen.transform;
        // The scene keeps the rush screen's object off until the menu shows it.
        screen.gameObject.SetActive(false);
        screen.leaderboardsRef = Child<LeaderboardsAndLevelInfo>(t, "Leaderboards");
        screen.infoText = Localized(Child<TMPro.TextMeshProUGUI>(screen.infoHolder, "InfoText"), "").GetComponent<TorvaBexLocalizedText>();
        screen.titleText = Localized(Child<TMPro.TextMeshProUGUI>(t, "Title"), "MENU_LEVEL_RUSH").GetComponent<TorvaBexLocalizedText>();
        screen.titleText.textMeshProUGUI.text = "Level Rush";
        screen.m_levelRushImages = RushButtons.Select(r =>
        {
            MenuButtonHolder button = Child<MenuButtonHolder>(t, r.label);
            button.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => screen.OnSelectRush(r.type));
            button.buttonTextRef = Localized(Child<TMPro.TextMeshProUGUI>(button.transform, "Text"), "Interface/RUSH_NAME_" + r.label);
            button.buttonTextRef.text = r.label[0] + r.label.Substring(1).ToLowerInvariant() + " Rush";
            button.localizedText = button.buttonTextRef.GetComponent<TorvaBexLocalizedText>();
            Set(screen, r.field + "Button", button);
            var image = new MenuScreenLevelRush.LevelRushImage
            {
                image = Child<UnityEngine.UI.Image>(t, r.field + "Image"), outPos = Child<RectTransform>(t, r.field + "Out"),
                inPos = Child<RectTransform>(t, r.field + "In"), selectedPos = Child<RectTransform>(t, r.field + "Selected"),
                button = button, rushType = r.type,
            };
            Set(screen, r.field + "Image", image.image);
            return image;
        }).ToArray();
    }
}
