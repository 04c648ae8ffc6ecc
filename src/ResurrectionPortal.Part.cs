/*
 * ResurrectionPortal's sound part: the portal's closing sound and voice line, played at a position.
 */
using UnityEngine;

public partial class ResurrectionPortal
{
    public const string SFX_PORTAL_CLOSE = "sfx_portal_close";
    public const string SFX_PORTAL_CLOSE_VO = "sfx_portal_close_vo";

    public static void PlayOneShotSFX(string sfx, Vector3 position)
    {
        if (SfxPoolManager.instance != null)
            SfxPoolManager.instance.PlaySound(sfx, position);
    }
}
