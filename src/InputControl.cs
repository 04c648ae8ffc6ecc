/*
 * Locks the cursor to the game window and hides it, or frees and shows it, for the given mouse.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public static class InputControl
{
    public static void LockCursor(Mouse mouse)
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public static void UnlockCursor(Mouse mouse)
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
