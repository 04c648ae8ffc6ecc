/*
 * RaiseGreenGeo's timing and sound part: how long each chunk takes to rise, and its rumble sound
 * played at a position.
 */
using UnityEngine;

public partial class RaiseGreenGeo
{
    public const float RAISING_TIME = 3f;
    public const string SFX_GREEN_GEO_RUMBLE = "sfx_green_geo_rumble";

    public static void PlayOneShotSFX(string sfx, Vector3 position)
    {
        if (SfxPoolManager.instance != null)
            SfxPoolManager.instance.PlaySound(sfx, position);
    }
}
