/*
 * A player camera's full-screen location effects switched on and off at run time: the location
 * fade, the whiteout and the blackout, each written to a global shader value.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraRuntimeEffects
{
    public bool locationFade;
    public bool locationWhiteout;
    public bool locationBlackout;

    public void EnableLocationFade() { Set(ref locationFade, true, "_LocationFade"); }
    public void DisableLocationFade() { Set(ref locationFade, false, "_LocationFade"); }
    public void EnableLocationWhiteout() { Set(ref locationWhiteout, true, "_LocationWhiteout"); }
    public void DisableLocationWhiteout() { Set(ref locationWhiteout, false, "_LocationWhiteout"); }
    public void EnableLocationBlackout() { Set(ref locationBlackout, true, "_LocationBlackout"); }
    public void DisableLocationBlackout() { Set(ref locationBlackout, false, "_LocationBlackout"); }

    public void Set(ref bool flag, bool on, string property)
    {
        flag = on;
        Shader.SetGlobalFloat(property, on ? 1f : 0f);
    }
}
