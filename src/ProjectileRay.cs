/*
 * A projectile that is a ray: it stops at a given point (the player's position when fired).
 */
using UnityEngine;

public class ProjectileRay : ProjectileBase
{
    public Vector3 _stopPosition;
    public bool _hasStopPosition;

    public void SetStopPos(Vector3 stopPosition)
    {
        _stopPosition = stopPosition;
        _hasStopPosition = true;
    }
}
