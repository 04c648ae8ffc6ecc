/*
 * The menus' side of gameplay: the audio settings currently chosen.
 */
using UnityEngine;

public static class UIMenuController
{
    public static MenuAudioSettings _currentAudioSettings;

    public static MenuAudioSettings CurrentAudioSettings()
    {
        if (_currentAudioSettings == null)
        {
            _currentAudioSettings = ScriptableObject.CreateInstance<MenuAudioSettings>();
        }
        return _currentAudioSettings;
    }
}
