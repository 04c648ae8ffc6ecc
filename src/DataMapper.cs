/*
 * Maps objects to their roles: the mimic object, whose projectiles count as the mimic's.
 */
using UnityEngine;

public static class DataMapper
{
    public static GameObject mimic;

    public static bool IsObjectMimic(GameObject obj)
    {
        return mimic != null && obj != null && (obj == mimic || obj.transform.IsChildOf(mimic.transform));
    }
}
