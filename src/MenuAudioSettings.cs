/*
 * The audio settings chosen in the menus: the volume gameplay sounds are scaled by.
 */
using UnityEngine;

public class MenuAudioSettings : ScriptableObject
{
    public float TargetVolume = 1f;
}
