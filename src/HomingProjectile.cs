/*
 * Where homing projectiles aim: a point on the target raised by an offset.
 */
using UnityEngine;

public static class HomingProjectile
{
    public static Vector3 GetHomingProjectileTarget(Transform target, float heightOffset)
    {
        return target != null ? target.position + Vector3.up * heightOffset : Vector3.zero;
    }
}
