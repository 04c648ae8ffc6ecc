// Job "menus": from the title, the menu's state machine shows the screen a click leads to and the back
// button returns; each screen is visible while its state is up and hidden once left.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    public MenuTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
    }

    static void Click(MenuScreen screen, string button)
    {
        screen.GetComponentsInChildren<UnityEngine.UI.Button>().First(b => b.name == button).onClick.Invoke();
        EngineLoop.Frames(30);
    }

    [Fact]
    public void ContinueShowsTheCampaignsAndBackReturnsToTheTitle()
    {
        MainMenu menu = MainMenu.Instance();
        Click(menu._screenTitle, "Continue");
        Assert.Equal(MainMenu.State.Campaign, menu.GetCurrentState());
        Assert.True(menu._screenCampaign.GetIsVisible());
        Assert.True(menu._screenCampaign.gameObject.activeInHierarchy);
        Assert.False(menu._screenTitle.gameObject.activeInHierarchy);
        Assert.Equal("Main Quest", menu._screenCampaign._campaignButtons[0]._textCampaignName.text);

        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.True(menu._screenTitle.gameObject.activeInHierarchy);
        Assert.False(menu._screenCampaign.gameObject.activeInHierarchy);
    }

    // New Game goes to the mission screen; its back state is the title it came from.
    [Fact]
    public void NewGameShowsTheMissionsAndBackReturnsToTheTitle()
    {
        MainMenu menu = MainMenu.Instance();
        Click(menu._screenTitle, "New Game");
        Assert.Equal(MainMenu.State.Mission, menu.GetCurrentState());
        Assert.True(menu._screenMission.gameObject.activeInHierarchy);
        Assert.False(menu._screenTitle.GetIsVisible());
        Assert.Equal(MainMenu.State.Title, menu._backButtonState);

        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.False(menu._screenMission.gameObject.activeInHierarchy);
    }

    // Selecting a campaign shows the mission screen with a button per mission of the campaign (numbered,
    // named); back goes to the campaigns.
    [Fact]
    public void SelectingACampaignListsItsMissionsAndBackShowsTheCampaigns()
    {
        MainMenu menu = MainMenu.Instance();
        Click(menu._screenTitle, "Continue");
        menu.SelectCampaign("C_MAINQUEST");
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Mission, menu.GetCurrentState());
        Assert.Equal(2, menu._screenMission._missionButtons.Count()); // the first job and the boss
        MenuButtonMission button = menu._screenMission._missionButtons.First().missionRef;
        Assert.True(button.gameObject.activeInHierarchy);
        Assert.Equal(("01", "First Job", "LVL_level_1"), (button._textMissionIndex.text, button._textMissionName.text, button._levelData.levelID));

        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Campaign, menu.GetCurrentState());
        Assert.False(menu._screenMission.gameObject.activeInHierarchy);
    }

    // Selecting a mission shows the level select screen with a button per level of the mission and a
    // locked one for the levels to come; back goes to the campaigns.
    [Fact]
    public void SelectingAMissionListsItsLevelsAndBackShowsTheCampaigns()
    {
        MainMenu menu = MainMenu.Instance();
        Click(menu._screenTitle, "Continue");
        menu.SelectMission("M_01");
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Level, menu.GetCurrentState());
        Assert.True(menu._screenLevel.gameObject.activeInHierarchy);
        Assert.Equal(new[] { "Level 1", "Level 2", "Level 3", "????????????????????" }, menu._screenLevel._levelButtons.Select(b => b.buttonText));
        Assert.False(menu._screenLevel._levelButtons[3].ButtonRef.interactable);

        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Campaign, menu.GetCurrentState());
        Assert.False(menu._screenLevel.gameObject.activeInHierarchy);
    }

    // The hub's map location (HUB_MAP) enters the map screen; back returns to the screen it was entered from.
    [Fact]
    public void TheHubsMapLocationShowsTheMapAndBackReturns()
    {
        MainMenu menu = MainMenu.Instance();
        Object.FindObjectOfType<MapLocation>().OnPressedButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Map, menu.GetCurrentState());
        Assert.Equal("HUB_MAP", menu.GetCurrentLocation().locationID);
        Assert.True(menu._screenMap.gameObject.activeInHierarchy);
        Assert.False(menu._screenTitle.gameObject.activeInHierarchy);

        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.False(menu._screenMap.gameObject.activeInHierarchy);
    }

    // Leaving the location (the LocationExit state, back to play) shows no menu screen, not the title.
    [Fact]
    public void LeavingTheLocationShowsNoMenuScreen()
    {
        MainMenu menu = MainMenu.Instance();
        Object.FindObjectOfType<MapLocation>().OnPressedButton();
        EngineLoop.Frames(30);
        menu.LeaveLocation();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.LocationExit, menu.GetCurrentState());
        Assert.False(menu._screenTitle.gameObject.activeInHierarchy);
        Assert.False(menu._screenMap.gameObject.activeInHierarchy);
    }

    // A level button shows its level's name and number; its click (MenuButtonLevel.DoPlayLevel) plays that level.
    [Fact]
    public void ALevelButtonOnTheLevelSelectPlaysItsLevel()
    {
        MainMenu menu = MainMenu.Instance();
        Click(menu._screenTitle, "Continue");
        menu.SelectMission("M_01");
        EngineLoop.Frames(30);
        MenuButtonLevel button = menu._screenLevel._levelButtons[1].levelRef;
        Assert.Equal(("Level 2", "02"), (button._textLevelName.text, button._textLevelIndex.text));
        button.DoPlayLevel();
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        Assert.True(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Level2").isLoaded);
        Win();
        Assert.Equal(MainMenu.State.Results, menu.GetCurrentState());
        Assert.True(GameData.TryGetLevelData("LVL_level_2").HasBeenCompleted());
    }

    static void Win()
    {
        EngineLoop.Frames(60);
        UnityEngine.InputSystem.InputDriver.Press("F2");
        EngineLoop.Frame();
        UnityEngine.InputSystem.InputDriver.Release("F2");
        EngineLoop.Frames(5);
    }

    // Back from the rush complete screen (the back state it sets) shows the campaigns; the rush's last level has left.
    [Fact]
    public void BackFromTheRushCompleteScreenShowsTheCampaigns()
    {
        MainMenu menu = MainMenu.Instance();
        Click(menu._screenTitle, "Level Rush");
        menu.OnPressBackButton();
        Click(menu._screenTitle, "Level Rush");
        menu._screenLevelRush.OnSelectRush(LevelRush.LevelRushType.RedRush);
        menu._screenLevelRush.StartLevelRush();
        Win();
        Win();
        Assert.Equal(MainMenu.State.LevelRushComplete, menu.GetCurrentState());

        menu.OnPressBackButton();
        EngineLoop.Frames(30);
        Assert.Equal(MainMenu.State.Campaign, menu.GetCurrentState());
        Assert.False(menu._screenLevelRushComplete.gameObject.activeInHierarchy);
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName(GameController.Instance.levelData.levelScene.SceneName).isLoaded);
    }
}
