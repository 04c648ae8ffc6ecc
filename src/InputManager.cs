/*
 * Reads the raw inputs the item showcase reacts to: both gamepad sticks, the mouse movement,
 * whether the mouse is in use (a button held) and whether the screen is touched.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public static class InputManager
{
    public static Vector2 GetJoystickR()
    {
        return Gamepad.current != null ? Gamepad.current.rightStick.ReadValue() : Vector2.zero;
    }

    public static Vector2 GetJoystickL()
    {
        return Gamepad.current != null ? Gamepad.current.leftStick.ReadValue() : Vector2.zero;
    }

    public static Vector2 GetMouseDelta()
    {
        return Mouse.current != null ? Mouse.current.delta.ReadValue() : Vector2.zero;
    }

    public static bool GetMouseMode()
    {
        return Mouse.current != null && Mouse.current.leftButton.isPressed;
    }

    public static bool GetTouch()
    {
        return Input.touchCount > 0;
    }
}
