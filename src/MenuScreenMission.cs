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
		MissionData[] missions = campaign.Missions;
		int i = 0;
		while (i < missions.Length)
		{
			MissionData missionData = missions[i];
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
}
