/*
 * Names of the sound events: a sound type from the character's or the hover ship's bank, and
 * the event path that plays it.
 */
using UnityEngine;

public class AudioSFXAsset : ScriptableObject
{
    public static string GetCharacterAudioType(string name)
    {
        return "Character/" + name;
    }

    public static string GetHoverShipAudioType(string name)
    {
        return "HoverShip/" + name;
    }

    public static string GetEventName(string audioType)
    {
        return "event:/SFX/" + audioType;
    }
}
