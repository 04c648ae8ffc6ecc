/*
 * Sets the input sensitivities in the player's prefs.
 */
public static class InputSettings
{
    public static void SetMouseSensitivity(float sensitivity)
    {
        // While GameDataManager.prefs is null the value is dropped.
        if (GameDataManager.prefs != null) GameDataManager.prefs.mouseSensitivity = sensitivity;
    }

    public static void SetJoystickSensitivity(float sensitivity)
    {
        if (GameDataManager.prefs == null) return;
        // One value sets both axes, so X and Y sensitivity are equal after this call.
        GameDataManager.prefs.joystickSensitivityX = sensitivity;
        GameDataManager.prefs.joystickSensitivityY = sensitivity;
    }
}
