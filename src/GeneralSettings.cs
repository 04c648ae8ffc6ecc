/*
 * General audio settings: the voice-over volume, kept in PlayerPrefs.
 */
using UnityEngine;

public static class GeneralSettings
{
    public static float voVol
    {
        get => PlayerPrefs.GetFloat("voVol", 1f);
        set => PlayerPrefs.SetFloat("voVol", value);
    }
}
