/*
 * Raycast helpers: the first hit point along the main camera's forward from an origin, and whether
 * anything on a layer mask blocks the straight line between two points.
 */
using UnityEngine;

public static class PhysicsUtils
{
    public static bool Raycast(Vector3 origin, out Vector3 hitPoint, float maxDistance, int layerMask)
    {
        Vector3 direction = Camera.main != null ? Camera.main.transform.forward : Vector3.forward;
        RaycastHit hit;
        if (Physics.Raycast(origin, direction, out hit, maxDistance, layerMask))
        {
            hitPoint = hit.point;
            return true;
        }
        hitPoint = Vector3.zero;
        return false;
    }

    public static bool Raycast(Vector3 from, Vector3 to, int layerMask)
    {
        Vector3 delta = to - from;
        RaycastHit hit;
        // Something between the two points: what lies at the end point itself does not block
        return Physics.Raycast(from, delta.normalized, out hit, delta.magnitude - 0.01f, layerMask);
    }
}
