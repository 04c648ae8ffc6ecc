/*
 * The leaderboards screen around the panel: its header, the rush and neon tabs, and the button
 * that stands for the player's own entry.
 */
using System;
using UnityEngine;

/// <summary>
/// Gives other code the leaderboards screen's header, rush and neon tabs and own-entry button
/// through Instance, which is set to whichever instance last ran Awake. Each nested part only
/// stores its state and mirrors it onto its own objects.
/// </summary>
public class LeaderboardsUI : MonoBehaviour
{
    [Serializable]
    public class Header
    {
        public GameObject entriesHeader;
        public GameObject noEntriesHeader;
        public bool friendsFilter;

        public void Setup(bool atleastOneEntry, bool friends)
        {
            friendsFilter = friends;
            // Exactly one of the two headers ends up active, and an unassigned header is skipped.
            if (entriesHeader) entriesHeader.SetActive(atleastOneEntry);
            if (noEntriesHeader) noEntriesHeader.SetActive(!atleastOneEntry);
        }
    }

    [Serializable]
    public class Tab
    {
        public UnityEngine.UI.Button button;
        public SelectedState state;

        public void SetSelectedState(SelectedState newState)
        {
            state = newState;
            // Only Disabled blocks clicks; every other state leaves the button interactable.
            if (button) button.interactable = newState != SelectedState.Disabled;
        }
    }

    [Serializable]
    public class PityButton
    {
        public int hoveredChild;

        public void OverrideHoveredChild(int child)
        {
            hoveredChild = child;
        }
    }

    public static LeaderboardsUI Instance;

    public Header leaderboardHeader;
    public Tab rushTab;
    public Tab neonTab;
    public PityButton userScorePityButton;

    private void Awake()
    {
        Instance = this;
    }
}
