/*
 * The colour of each weapon quality rank, from the lowest up.
 */
using UnityEngine;

public static class WeaponArmour
{
    public static readonly Color[] RANK_COLORS = { Color.white, Color.green, Color.cyan, new Color(0.6f, 0.2f, 1f), new Color(1f, 0.6f, 0f) };

    public static Color GetColorFromRank(int rank)
    {
        return RANK_COLORS[Mathf.Clamp(rank, 0, RANK_COLORS.Length - 1)];
    }
}
