/*
 * Menu input of the running game: while pausing is allowed and a level plays (no menu up) or is
 * paused, the pause action (Escape or the pad's start button) pauses the game through the main
 * menu, or resumes it.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class GameInputSystem : MonoBehaviour
{
    public bool enablePause = true;

    public void OnGetMenuInput(float deltaTime)
    {
        if (!enablePause || MainMenu.Instance() == null)
            return;
        MainMenu.State state = MainMenu.Instance().GetCurrentState();
        if (state != MainMenu.State.None && state != MainMenu.State.Pause)
            return;
        bool pause = (Keyboard.current != null && Keyboard.current.escapeKey.wasPressedThisFrame)
            || (Gamepad.current != null && Gamepad.current.startButton.wasPressedThisFrame);
        if (pause)
            MainMenu.Instance().PauseGame(!MainMenu.Instance().GetIsPaused());
    }
}
