/*
 * Keeps the stack of open menu screens. SetActiveMenu shows a screen on top of the others,
 * DirectToNewScreen replaces the topmost one, IsOnTop tells whether a screen is the topmost,
 * and ChangeActiveMenuCanvasSortOrder lifts the topmost screen's canvas above the rest. It also
 * holds the screens other menus jump to.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuScreenManager : MonoBehaviour
{
    public static MenuScreenManager Instance;

    public MenuScreen screenHighScores;
    public MenuScreen screenCampaignSelect;
    public MenuScreen screenDialogueOfflinePopup;
    public MenuScreenIncomingVideoCall screenDialogueIncomingVideoCall;
    public MenuScreenMap _menuScreenMap;

    public List<MenuScreen> _activeScreens = new List<MenuScreen>();

    private void Awake()
    {
        Instance = this;
    }

    public void SetActiveMenu(MenuScreen screen, float delay = 0f)
    {
        _activeScreens.Remove(screen);
        _activeScreens.Add(screen);
        if (!screen._visible)
        {
            screen.SetVisible(true, delay > 0f);
            screen.OnSetVisible(delay > 0f);
        }
    }

    public void DirectToNewScreen(MenuScreen screen)
    {
        if (_activeScreens.Count > 0)
        {
            MenuScreen top = _activeScreens[_activeScreens.Count - 1];
            _activeScreens.RemoveAt(_activeScreens.Count - 1);
            if (top != screen)
                top.SetVisible(false, true);
        }
        SetActiveMenu(screen);
    }

    public bool IsOnTop(MenuScreen screen)
    {
        _activeScreens.RemoveAll(s => s == null || !s._visible);
        return _activeScreens.Count == 0 || _activeScreens[_activeScreens.Count - 1] == screen;
    }

    public void ChangeActiveMenuCanvasSortOrder()
    {
        for (int i = 0; i < _activeScreens.Count; i++)
        {
            if (_activeScreens[i] == null) continue;
            Canvas c = _activeScreens[i].FindClosestCanvasInParent();
            if (c != null)
                c.sortingOrder = i;
        }
    }
}
