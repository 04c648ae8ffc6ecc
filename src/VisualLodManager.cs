/*
 * Level-of-detail distances: LOD groups take over the transitions of a reference group (scaled up
 * for two players, who share the screen).
 */
using UnityEngine;

public static class VisualLodManager
{
    public const float TWO_PLAYER_LOD_SCALE = 0.5f;

    public static void SetNewLodDistances(LODGroup[] lodGroups, Transform reference, bool twoPlayerMode)
    {
        var source = reference != null ? reference.GetComponent<LODGroup>() : null;
        if (source == null)
        {
            return;
        }
        var lods = source.GetLODs();
        if (twoPlayerMode)
        {
            for (int i = 0; i < lods.Length; i++)
            {
                lods[i].screenRelativeTransitionHeight *= TWO_PLAYER_LOD_SCALE;
            }
        }
        foreach (var group in lodGroups)
        {
            group.SetLODs(lods);
        }
    }
}
