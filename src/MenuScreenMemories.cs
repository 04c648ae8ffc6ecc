/*
 * The memories screen, opened on the map's memories or on one actor's (overviewSingleActor);
 * its background takes the actor's colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenMemories : MenuScreen
{
	public MenuButtonRelationshipStatusActor overviewSingleActor;
	public Image charBackground;
	public bool _mapMemoriesMode;

	public void ShowScreen(bool mapMemoriesMode)
	{
		_mapMemoriesMode = mapMemoriesMode;
		SetVisible(true, true);
		OnSetVisible(true);
	}

	public void SetCharBackgroundColor(Color color)
	{
		charBackground.color = color;
	}
}
