/*
 * A HUD toggle bound to a key: its saved on/off value, and whether its key is held or was pressed
 * this frame.
 */
using System;
using UnityEngine.InputSystem;

[Serializable]
public class UIInputToggle
{
    public bool value;
    public Key key = Key.Tab;

    public bool isPressed { get { return Keyboard.current != null && Keyboard.current[key].isPressed; } }
    public bool justPressedThisFrame { get { return Keyboard.current != null && Keyboard.current[key].wasPressedThisFrame; } }

    public T GetValue<T>()
    {
        return (T)(object)value;
    }
}
