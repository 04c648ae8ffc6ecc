/*
 * Holds a list of world-space Bounds and three flags that say whether colliders, audio ambience
 * and animators should be disabled, and exposes them through read-only properties; it takes no
 * action itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A volume that sets animators, colliders, and audio objects (with ambience enabled) to disabled
/// </summary>
public class PlayspaceAreaVolume : MonoBehaviour
{
    [SerializeField]
    public List<Bounds> playspaceVolumes;
    [SerializeField]
    public bool disableColliders = false, disableAudioObjectAmbience = false, disableAnimators = false;

    public List<Bounds> PlayspaceVolumes
    {
        get { return playspaceVolumes; }
    }
    public bool DisableColliders
    {
        get { return disableColliders; }
    }
    public bool DisableAudioObjectAmbience
    {
        get { return disableAudioObjectAmbience; }
    }
    public bool DisableAnimators
    {
        get { return disableAnimators; }
    }
}
