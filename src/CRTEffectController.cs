/*
 * Switches camData between URP renderer index 4, when the effect is on, and index 0, when it is
 * off. UpdateCRTEffect chooses between them from BehaviorType and the change from _lastMenuState
 * to the new menu state. SetCRT applies the choice and records it.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Controls the CRT effect provided by this package: https://assetstore.unity.com/packages/vfx/shaders/free-crt-effect-copy-137538
/// </summary>
public class CRTEffectController : MonoBehaviour
{
    public enum BehaviorType
    {
        NeverOn,
        AlwaysOn,
        OnDuringMenu
    }
    public UniversalAdditionalCameraData camData;

    // FIELDS
    public MainMenu.State _lastMenuState;
    public BehaviorType behaviorType;
    public bool _crtOn = false;

    // CONSTS
    public const int RENDERER_INDEX_CRT_ON = 4;
    public const int RENDERER_INDEX_CRT_OFF = 0;

    // FUNCTIONS
    public void UpdateCRTEffect (MainMenu.State newState)
    {
        // Starts false, so OnDuringMenu with a change not matched below, such as one non-None (menu)
        // state to another, turns the effect off.
        bool CRTOn = false;

        // If we're always on, update for edited addition
        if (behaviorType == BehaviorType.AlwaysOn)
        {
            CRTOn = true;
        }

        // If we're never on, set it to off just in case
        if (behaviorType == BehaviorType.NeverOn)
        {
            CRTOn = false;
        }

        // If we're on during the menu and we transitioned from the menu to playing,
        // set CRT off
        if(behaviorType == BehaviorType.OnDuringMenu && _lastMenuState != MainMenu.State.None && newState == MainMenu.State.None)
        {
            CRTOn = false;
        }

        // If once during the menu & transition from last frame
        // +     playing to ~playing => CRT ON
        // +     playing to playing => CRT OFF
        if (behaviorType == BehaviorType.OnDuringMenu && _lastMenuState == MainMenu.State.None && newState != MainMenu.State.None)
        {
            // Leaving None (playing) for any menu state is the only OnDuringMenu change that turns the
            // effect on.
            CRTOn = true;
        } else if (behaviorType == BehaviorType.OnDuringMenu && _lastMenuState == MainMenu.State.None && newState == MainMenu.State.None)
        {
            CRTOn = false;
        }



        SetCRT(CRTOn);
        _lastMenuState = newState;

        
    }

    public void SetCRT(bool CRTOn)
    {
        if (CRTOn == false)
        {
            camData.SetRenderer(RENDERER_INDEX_CRT_OFF);
        }
        else
        {
            camData.SetRenderer(RENDERER_INDEX_CRT_ON);
        }

        // Records the renderer choice just applied.
        _crtOn = CRTOn;
    }
}
