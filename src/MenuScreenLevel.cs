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
            levelButton._title = levels[i]._name;
            levelButton._description = "";
            SetupButton(levelButton, () =>
            {
                MenuManager.instance.ChangeScreen(MenuManager.Screens.Modifiers, true, true);
            });
            UIEventHandler.AddListenerToButton(levelButton._button, PlaySFXOnSelect);
            _levelButtons.Add(levelButton);
        }

        if (levels.Length < 12)
        {
            MenuButtonHolder levelButton = Instantiate(_levelButtonTemplate, _menuButtonHolderParent);
            levelButton.gameObject.SetActive(true);
            levelButton._title = "????????????????????";
            levelButton._description = "";
            levelButton._button.interactable = false;
            _levelButtons.Add(levelButton);
        }
    }
    #endregion

    #region Reset Buttons
    public void ResetButtons()
    {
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
        for (int i = 0; i < _levelButtons.Count; i++)
        {
            MenuButtonHolder levelButton = _levelButtons[i];
            int ii = i % 3;
            Navigation nav;
            if (ii == 0 && i + 2 < _levelButtons.Count)
            {
                MenuButtonHolder levelButtonRight = _levelButtons[i + 2];
                 
                nav = levelButton._button.navigation;
                nav.mode = Navigation.Mode.Explicit;
                nav.selectOnLeft = levelButtonRight._button;
                nav.selectOnRight = levelButton._button.FindSelectableOnRight();
                levelButton._button.navigation = nav;
            }
            else if (ii == 2)
            {
                MenuButtonHolder levelButtonLeft = _levelButtons[i - 2];
                 
                nav = levelButton._button.navigation;
                nav.mode = Navigation.Mode.Explicit;
                nav.selectOnLeft = levelButton._button.FindSelectableOnLeft();
                nav.selectOnRight = levelButtonLeft._button;
                levelButton._button.navigation = nav;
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
                if (i >= _levelButtons.Count - 1)
                {
                    _levelButtons[i]._button.Select(); //just highlight itself
                }
                else
                {
                    EventSystem.current.SetSelectedGameObject(_levelButtons[i + 1]._button.gameObject);
                }
                
                break;
            }
        }
    }
    #endregion
}
