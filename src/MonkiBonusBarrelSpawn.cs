/*
 * Respawns bonus barrels; a debug delay overrides the time between respawns when above zero.
 */
using UnityEngine;

public class MonkiBonusBarrelSpawn : MonoBehaviour
{
    public static float debugRespawnDelay = -1f;

    public static void SetDebugRespawnDelay(float delay) => debugRespawnDelay = delay;
}
