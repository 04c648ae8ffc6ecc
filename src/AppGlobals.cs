/*
 * App-wide input state: the input method in use (the device last used) and the names of the
 * controls bound to the actions the prompts show.
 */
using UnityEngine.InputSystem;

public class AppGlobals
{
    public enum ControllerAction
    {
        Y
    }

    public enum KeybindActions
    {
        KEYBIND_ACTION_LEADERBOARD_PANEL_TOGGLE
    }

    public static AppGlobals Instance = new AppGlobals();

    public string leaderboardPanelToggleKey = "Tab";

    public InputMethod InputMethodState
    {
        get
        {
            double pad = Gamepad.current != null ? Gamepad.current.lastUpdateTime : 0;
            double keys = System.Math.Max(Keyboard.current != null ? Keyboard.current.lastUpdateTime : 0, Mouse.current != null ? Mouse.current.lastUpdateTime : 0);
            if (pad <= 0 && keys <= 0)
                return InputMethod.INVALID;
            return pad > keys ? InputMethod.Controller : InputMethod.Keyboard;
        }
    }

    public string GetControllerActionName(ControllerAction action)
    {
        return action.ToString();
    }

    public string GetKeyboardActionName(KeybindActions action)
    {
        return leaderboardPanelToggleKey;
    }
}
