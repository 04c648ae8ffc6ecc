/*
 * Lists a campaign's missions as buttons. Setup clones the template under the template's parent,
 * in campaign order, for each mission that exists and is neither a lobby mission nor hidden on the
 * map, then resets the scrollbar. Setup adds to existing buttons, so ResetButtons should run first
 * to clear them. DefaultSetupSelectMission and OnPressButtonNewJob act on the created list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;


public class MenuScreenMission : MenuScreen
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Setup(CampaignData campaign)
	{
		MissionData[] missions = campaign.missionData.ToArray();
		int i = 0;
		while (i < missions.Length)
		{
			MissionData missionData = missions[i];
			// Missing entries are skipped through Unity's boolean check on the object.
			if (missionData && !missionData.LobbyMission && !missionData.HideOnMap)
			{
				MenuButtonHolder menuButtonHolder = UnityEngine.Object.Instantiate<MenuButtonHolder>(this._missionMenuButtonTemplate, this._missionMenuButtonTemplate.transform.parent);
				menuButtonHolder.gameObject.SetActive(true);
				menuButtonHolder.Setup(missionData, this, true);
				this._missionButtons.Add(menuButtonHolder);
			}
			i++;
		}
		this.InitScrollNavigation();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetButtons()
	{
		foreach (MenuButtonHolder menuButtonHolder in this._missionButtons)
		{
			if (menuButtonHolder)
			{
				UnityEngine.Object.Destroy(menuButtonHolder.gameObject);
			}
		}
		this._missionButtons.Clear();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitScrollNavigation()
	{
		this._scrollbar.value = 0f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MenuScreenMission()
	{
	}

	public MenuButtonHolder _missionMenuButtonTemplate;

	public ScrollRect _scrollRectRef;

	[SerializeField]
	public Scrollbar _scrollbar;

	public List<MenuButtonHolder> _missionButtons;

	public MenuButtonGrid _missionButtonGrid;

	/// <summary>
	/// Last ID passed to DefaultSetupSelectMission, stored even when no button matched it.
	/// </summary>
	public string _selectedMissionID = "";

	// Selects the button of the given mission (the first mission when the ID is empty or not shown).
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DefaultSetupSelectMission(string missionID)
	{
		this._selectedMissionID = missionID;
		MenuButtonHolder selected = this._missionButtons.Find(b => b != null && b.missionRef != null && b.missionRef._missionData != null && b.missionRef._missionData.missionID == missionID);
		if (selected == null && this._missionButtons.Count > 0)
		{
			selected = this._missionButtons[0];
		}
		// An empty list selects nothing, and a chosen button without a ButtonRef is not selected.
		if (selected != null && selected.ButtonRef != null)
		{
			selected.SetSelected();
		}
	}

	// Starts a new job: the first mission's button is pressed.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPressButtonNewJob()
	{
		// With no buttons, or a destroyed first one, pressing does nothing.
		if (this._missionButtons.Count > 0 && this._missionButtons[0] != null)
		{
			this._missionButtons[0].ClickCallback();
		}
	}
}
