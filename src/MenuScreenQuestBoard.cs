/*
 * The quest board screen; ShowScreen opens it, on Allie's page when asked. _refToParentCanvas is
 * the canvas of the screen that opened it.
 */
using UnityEngine;

public class MenuScreenQuestBoard : MenuScreen
{
	public Canvas _refToParentCanvas;
	public bool _goToAllie;

	public void ShowScreen(bool goToAllie)
	{
		_goToAllie = goToAllie;
		SetVisible(true, true);
		OnSetVisible(true);
	}
}
