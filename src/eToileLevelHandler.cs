/*
 * Reads the abstract input actions of a level: the positive Y and X buttons are the gamepad's
 * north and west face buttons, with the left mouse button as their pointer counterpart. With
 * held set the action counts while pressed, otherwise only on the frame it goes down.
 */
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public static class eToileLevelHandler
{
    public enum InputAction
    {
        PositiveYButton,
        PositiveXButton,
    }

    public static bool GetInputAction(InputAction action, bool held)
    {
        ButtonControl pad = Gamepad.current == null ? null : (action == InputAction.PositiveYButton ? Gamepad.current.buttonNorth : Gamepad.current.buttonWest);
        ButtonControl pointer = Mouse.current == null ? null : Mouse.current.leftButton;
        return IsDown(pad, held) || IsDown(pointer, held);
    }

    private static bool IsDown(ButtonControl button, bool held)
    {
        return button != null && (held ? button.isPressed : button.wasPressedThisFrame);
    }
}
