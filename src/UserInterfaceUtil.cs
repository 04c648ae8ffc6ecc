/*
 * Event-system helpers for the menus: the selected object, whether the menu is being navigated
 * by keys or pad (not clicked with the mouse), and making a plain graphic take clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class UserInterfaceUtil
{
	public static GameObject GetSelectedGameObject()
	{
		return EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
	}

	// A click that comes with the left mouse button down is a mouse click; any other is navigation.
	public static bool IsNavigatingMenu()
	{
		return Mouse.current == null || !Mouse.current.leftButton.isPressed;
	}

	public static void ClickableForNonButton(GameObject gameObject)
	{
		Graphic graphic = gameObject.GetComponent<Graphic>();
		if (graphic != null)
			graphic.raycastTarget = true;
	}
}
