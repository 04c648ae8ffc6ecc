/*
 * The menu scene's UI: the cinema bars and glass pane over the screen, the whiteboard text, the panel
 * shown (title, menu, mission) and the level announcement.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIController : MonoBehaviour
{
    public enum PanelState { Title, Menu, Mission }

    public PanelState panelState;
    public bool cinemaBarsShown;
    public Color cinemaBarsColor;
    public bool glassPaneShown = true;
    public string whiteboardText = "";
    public bool iePanelOpen;
    public MainMenu.State iePanelState;
    public LevelData announcedLevel;

    public void FadeCinemaBars(bool show, Color color, Action onDone = null)
    {
        cinemaBarsShown = show;
        cinemaBarsColor = color;
        onDone?.Invoke();
    }

    public void FadeUIPanel(PanelState state, float duration, Action onDone = null)
    {
        panelState = state;
        onDone?.Invoke();
    }

    public void SetWhiteboardText(string text) => whiteboardText = text;

    public void HideGlassPane() => glassPaneShown = false;

    public void ToggleIEPanel(bool open, MainMenu.State state)
    {
        iePanelOpen = open;
        iePanelState = state;
    }

    // Shows the level's title, after the loading screen when waitForLift is set.
    public IEnumerator AnnounceLevel(LevelData level, bool waitForLift, Action onDone)
    {
        if (waitForLift) yield return null;
        announcedLevel = level;
        Debug.Log("UIController :: announce " + (level != null ? level.levelDisplayName : ""));
        onDone?.Invoke();
    }
}
