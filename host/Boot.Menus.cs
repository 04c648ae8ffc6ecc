// The menu scene's screens that the back button and the campaign's choices lead to, with the parts
// the scene holds under them: the location screen's two action-button templates (big and small),
// which its Start hides until it copies them for a location's actions; the mission screen's
// mission-button template (its index and name labels); the level select screen's
// level-button template (a button with its label and its MenuButtonLevel, kept off) and the row it copies it into; and the
// boot scene's LevelSelectManager over the game data's campaigns, where the level screen finds a mission.
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static void BuildMenuPaths(MainMenu menu, GameData gameData)
    {
        Wire(menu._screenLocation, 1);
        MenuScreenMission mission = menu._screenMission;
        mission._missionMenuButtonTemplate = Child<MenuButtonHolder>(Child<RectTransform>(mission.transform, "Missions"), "MissionButtonTemplate");
        MenuButtonMission missionButton = mission._missionMenuButtonTemplate.gameObject.AddComponent<MenuButtonMission>();
        missionButton._textMissionIndex = Child<TMPro.TextMeshProUGUI>(missionButton.transform, "Index");
        missionButton._textMissionName = Child<TMPro.TextMeshProUGUI>(missionButton.transform, "Name");
        mission._missionMenuButtonTemplate.gameObject.SetActive(false);
        MenuScreenLevel level = menu._screenLevel;
        level._menuButtonHolderParent = Child<RectTransform>(level.transform, "Levels");
        level._levelButtonTemplate = Child<MenuButtonHolder>(level.transform, "LevelButtonTemplate");
        level._levelButtonTemplate.gameObject.AddComponent<UnityEngine.UI.Button>();
        level._levelButtonTemplate.buttonTextRef = Child<TMPro.TextMeshProUGUI>(level._levelButtonTemplate.transform, "Text");
        // The level button's MenuButtonLevel (its click plays its level: DoPlayLevel) with its localized name label.
        MenuButtonLevel levelButton = level._levelButtonTemplate.gameObject.AddComponent<MenuButtonLevel>();
        levelButton._textLevelName_Localized = Localized(levelButton._textLevelName, "").GetComponent<TorvaBexLocalizedText>();
        level._levelButtonTemplate.gameObject.SetActive(false);
        // The button holders animate through the button controller, whose states carry a StateTracker.
        var buttonController = new RuntimeAnimatorController { behaviours = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<StateTracker>() } };
        foreach (MenuButtonHolder template in new[] { mission._missionMenuButtonTemplate, level._levelButtonTemplate })
            template.animatorRef.runtimeAnimatorController = buttonController;
        if (gameData != null) new GameObject("LevelSelectManager").AddComponent<LevelSelectManager>()._campaigns = gameData.campaigns;
        // The hub's map location (the map screen lists the hub's locations): its button enters the hub's map.
        MapLocation hubMap = new GameObject("MapLocation_HUB_MAP").AddComponent<MapLocation>();
        hubMap._locationData = Resources.Load<LocationData>("Locations/HUB_MAP");
        menu._screenMap._mapLocations = new[] { hubMap };
        // The boot scene's GameController references the game data (the level buttons read their levels' records there).
        GameController controller = s_Singletons.OfType<GameController>().FirstOrDefault();
        if (controller != null && controller.gameData == null) controller.gameData = gameData;
    }
}
