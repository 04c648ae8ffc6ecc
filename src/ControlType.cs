/*
 * The control scheme the player chose in the prefs.
 */
public enum ControlType
{
    KeyboardMouse,
    Gamepad,
}
