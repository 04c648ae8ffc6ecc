/*
 * Zipline's sound part: the hook's impact and grapple marker sounds, played at a position.
 */
using UnityEngine;

public partial class Zipline
{
    public const string SFX_ZIPLINE_IMPACT = "sfx_zipline_impact";
    public const string SFX_GRAPPLE_MARKER = "sfx_grapple_marker";

    public static void PlayOneShotSFX(string sfx, Vector3 position)
    {
        if (SfxPoolManager.instance != null)
            SfxPoolManager.instance.PlaySound(sfx, position);
    }
}
