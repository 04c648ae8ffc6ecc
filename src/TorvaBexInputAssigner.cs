/*
 * Tracks which kind of device the player used last (controller or keyboard and mouse) so that
 * button prompts can follow it; raises SelectTypeChanged when it changes.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public class TorvaBexInputAssigner : MonoBehaviour
{
	public enum DeviceType
	{
		KEYBOARD_MOUSE,
		CONTROLLER,
	}

	public static TorvaBexInputAssigner instance;

	public DeviceType lastActiveActionUnit = DeviceType.KEYBOARD_MOUSE;

	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		DeviceType used = lastActiveActionUnit;
		if (Gamepad.current != null && AnyButtonPressed(Gamepad.current))
			used = DeviceType.CONTROLLER;
		else if ((Keyboard.current != null && Keyboard.current.anyKey.isPressed) || (Mouse.current != null && Mouse.current.leftButton.isPressed))
			used = DeviceType.KEYBOARD_MOUSE;
		if (used != lastActiveActionUnit)
		{
			lastActiveActionUnit = used;
			if (TorvaBexEventMgr.instance != null)
				TorvaBexEventMgr.instance.Raise(EventTypes.SelectTypeChanged);
		}
	}

	private static bool AnyButtonPressed(InputDevice device)
	{
		foreach (UnityEngine.InputSystem.InputControl control in device.allControls)
		{
			if (control is ButtonControl button && button.isPressed)
				return true;
		}
		return false;
	}
}
