/*
 * Builds the level list for one mission. Setup clones a button per level, points every click at
 * the Modifiers screen, plays a select sound and appends one disabled filler button when the
 * mission has fewer than 12 levels. DefaultSetupSelectLevel finds the mission among the level
 * select campaigns and rebuilds the list through ResetButtons and Setup. SetupNavigation makes
 * rows of three wrap left and right, and HighlightNextInList moves the selection to the button
 * after a given one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuScreenLevel : MenuScreen
{
    public MenuButtonHolder _levelButtonTemplate;

    #region Origin - Button Lists
    public List<MenuButtonHolder> _levelButtons;
    #endregion

    #region Setup
    public void Setup(LevelData[] levels)
    {
        _levelButtons = new List<MenuButtonHolder>();

        for (int i = 0; i < levels.Length; i++)
        {
            MenuButtonHolder levelButton = Instantiate(_levelButtonTemplate, _menuButtonHolderParent);
            levelButton.gameObject.SetActive(true);
            levelButton.buttonText = levels[i].levelDisplayName;
            levelButton._description = "";
            // The click action below is the same for every level; the level and its index are
            // handed to the button through SetLevelData.
            levelButton.SetLevelData(levels[i], i);
            SetupButton(levelButton, () =>
            {
                MenuManager.instance.ChangeScreen(MenuManager.Screens.Modifiers, true, true);
            });
            UIEventHandler.AddListenerToButton(levelButton.ButtonRef, PlaySFXOnSelect);
            _levelButtons.Add(levelButton);
        }

        // Example: a mission of 7 levels gets an eighth, non-interactable button with the filler
        // title, while 12 or more levels get none.
        if (levels.Length < 12)
        {
            MenuButtonHolder levelButton = Instantiate(_levelButtonTemplate, _menuButtonHolderParent);
            levelButton.gameObject.SetActive(true);
            levelButton.buttonText = "????????????????????";
            levelButton._description = "";
            levelButton.ButtonRef.interactable = false;
            _levelButtons.Add(levelButton);
        }
    }
    #endregion

    public GameObject _levelRushLeaderboard;
    public Transform _menuButtonHolderParent;
    public string _selectSFX = "UI_BASIC_SELECT";

    // Runs the action when the level button is clicked.
    public void SetupButton(MenuButtonHolder button, System.Action onClick)
    {
        button.ButtonRef.onClick.AddListener(() => onClick());
    }

    public void PlaySFXOnSelect()
    {
        MenuSoundController.TriggerSFX(_selectSFX);
    }

    // Sets the screen up with the levels of the given mission.
    public void DefaultSetupSelectLevel(string missionID)
    {
        LevelSelectManager manager = LevelSelectManager.Instance();
        if (manager == null)
            return;
        // The first campaign holding the mission wins; with no manager or no match, the current
        // buttons are left as they are.
        foreach (CampaignData campaign in manager._campaigns)
        {
            MissionData mission = campaign.GetMission(missionID);
            if (mission != null)
            {
                ResetButtons();
                Setup(System.Linq.Enumerable.ToArray(mission.levels));
                return;
            }
        }
    }

    // Hides the level rush leaderboard that this screen shows during a rush.
    public void ClearLevelRushLeaderboard()
    {
        if (_levelRushLeaderboard != null)
            _levelRushLeaderboard.SetActive(false);
    }

    #region Reset Buttons
    public void ResetButtons()
    {
        // Destroy is deferred to the end of the frame, so reading children by index while
        // destroying them stays valid.
        int count = _menuButtonHolderParent.childCount;
        for (int i = 0; i < count; ++i)
        {
            GameObject go = _menuButtonHolderParent.GetChild(i).gameObject;
            Destroy(go);
        }

        _levelButtons.Clear();
    }
    #endregion

    #region Origin - OnSetVisible
    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);
    }
    #endregion

    #region Origin - SetupNavigation
    public void SetupNavigation()
    {
        // Buttons are treated as a grid of three columns by list index; the middle column keeps
        // its automatic navigation.
        for (int i = 0; i < _levelButtons.Count; i++)
        {
            MenuButtonHolder levelButton = _levelButtons[i];
            int ii = i % 3;
            Navigation nav;
            // Example with 7 buttons: button 0 goes left to 2 and button 3 to 5, while button 6
            // has no index 8 and keeps its default; buttons 2 and 5 go right to 0 and 3.
            if (ii == 0 && i + 2 < _levelButtons.Count)
            {
                MenuButtonHolder levelButtonRight = _levelButtons[i + 2];
                 
                nav = levelButton.ButtonRef.navigation;
                nav.mode = Navigation.Mode.Explicit;
                nav.selectOnLeft = levelButtonRight.ButtonRef;
                // The other directions are resolved from the current layout now and fixed in
                // Explicit mode, so the buttons need to be laid out before this runs.
                nav.selectOnRight = levelButton.ButtonRef.FindSelectableOnRight();
                nav.selectOnUp = levelButton.ButtonRef.FindSelectableOnUp();
                nav.selectOnDown = levelButton.ButtonRef.FindSelectableOnDown();
                levelButton.ButtonRef.navigation = nav;
            }
            else if (ii == 2)
            {
                MenuButtonHolder levelButtonLeft = _levelButtons[i - 2];
                 
                nav = levelButton.ButtonRef.navigation;
                nav.mode = Navigation.Mode.Explicit;
                nav.selectOnLeft = levelButton.ButtonRef.FindSelectableOnLeft();
                nav.selectOnRight = levelButtonLeft.ButtonRef;
                nav.selectOnUp = levelButton.ButtonRef.FindSelectableOnUp();
                nav.selectOnDown = levelButton.ButtonRef.FindSelectableOnDown();
                levelButton.ButtonRef.navigation = nav;
            }
        }
    }
    #endregion

    #region Origin - SharedData - Highlight Tutorial Level
    public void HighlightNextInList(MenuButtonHolder levelButton)
    {
        for (int i = 0; i < _levelButtons.Count; i++)
        {
            if (_levelButtons[i].Equals(levelButton))
            {
                // The last button has no successor, so it selects itself; a button that is not in
                // the list changes nothing.
                if (i >= _levelButtons.Count - 1)
                {
                    _levelButtons[i].ButtonRef.Select(); //just highlight itself
                }
                else
                {
                    EventSystem.current.SetSelectedGameObject(_levelButtons[i + 1].ButtonRef.gameObject);
                }
                
                break;
            }
        }
    }
    #endregion
}
