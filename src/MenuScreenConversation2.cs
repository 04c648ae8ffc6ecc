/*
 * The conversation archive screen, with an overview by relationship and one by area.
 * _refToParentCanvas is the canvas of the screen that opened it.
 */
using UnityEngine;

public class MenuScreenConversation2 : MenuScreen
{
	public Canvas _refToParentCanvas;
	public GameObject overviewRel;
	public GameObject overviewArea;

	public void ShowScreen()
	{
		SetVisible(true, true);
		OnSetVisible(true);
	}
}
