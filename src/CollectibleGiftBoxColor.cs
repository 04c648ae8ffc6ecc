/*
 * Main and emission colors for a gift box's body and ribbon.
 */
using UnityEngine;

[System.Serializable]
public class CollectibleGiftBoxColor
{
    public Color boxMainColor;
    /// <summary>
    /// The picker hides alpha and allows HDR values above one.
    /// </summary>
    [ColorUsage(false, true)]
    public Color boxEmissionColor;

    public Color ribbonMainColor;
    [ColorUsage(false, true)]
    public Color ribbonEmissionColor;
}
