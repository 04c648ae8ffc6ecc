/*
 * Declares a per-component Behavior with two cases, active during a cutscene or inactive during a
 * cutscene, together with a static array typed to hold these modifiers.
 */
#pragma warning disable 0162

using UnityEngine;
using UnityEngine.Playables;

public class LocationCutsceneObjectModifier : MonoBehaviour
{
    
    /// <summary>
    /// Values 0 and 1 are the form stored in _behavior.
    /// </summary>
    public enum Behavior
{ SetActiveDuringCutscene = 0, SetInactiveDuringCutscene = 1 }

    public Behavior _behavior;
    
    //
    // Methods

    public static LocationCutsceneObjectModifier[] _locationCutsceneObjectModifiers;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetCutscene(bool cutsceneActive)
    {
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetActive(bool active)
    {
    }
    
    //
    // Static Methods

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SetCutsceneAll(bool cutsceneActive)
    {
    }
}
