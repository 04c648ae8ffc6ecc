/*
 * Helpers for the combat code: a null test that also sees destroyed engine objects, collider and
 * layer switches, finding the damageable behind a collider, telling whether a body moves, and the
 * edge raycast that mines use to settle on a ledge.
 */
using UnityEngine;

public static class Utility
{
    public const float MOVING_SPEED_SQR = 0.01f;

    public static bool EqualsUnityNull(object obj)
    {
        if (obj is Object unityObject)
        {
            return unityObject == null;
        }
        return obj == null;
    }

    public static void EnableColliderIfNeeded(Collider collider)
    {
        if (collider != null && !collider.enabled)
        {
            collider.enabled = true;
        }
    }

    public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
    {
        if (a != null && b != null)
        {
            Physics.IgnoreCollision(a, b, ignore);
        }
    }

    public static void SetLayerRecursively(GameObject gameObject, int layer)
    {
        gameObject.SetLayerRecursively(layer);
    }

    public static BaseDamageable GetDamageable(Collider collider)
    {
        if (collider == null)
        {
            return null;
        }
        var damageable = collider.GetComponentInParent<BaseDamageable>();
        if (damageable == null && collider.attachedRigidbody != null)
        {
            damageable = collider.attachedRigidbody.GetComponent<BaseDamageable>();
        }
        return damageable;
    }

    public static bool IsMoving(Transform transform)
    {
        var body = transform != null ? transform.GetComponentInParent<Rigidbody>() : null;
        return body != null && !body.isKinematic && body.velocity.sqrMagnitude > MOVING_SPEED_SQR;
    }

    /// <summary>The direction back into the surface that has the given normal.</summary>
    public static Vector3 QuickDirection(Vector3 normal)
    {
        return -normal.normalized;
    }

    /// <summary>
    /// Casts the ray; while it finds nothing the start is moved back along the normal by step,
    /// until the whole distance has been tried.
    /// </summary>
    public static bool GetEdgeRaycastHit(Ray ray, Vector3 normal, float distance, float step, out RaycastHit hit)
    {
        for (float moved = 0f; moved <= distance; moved += step)
        {
            if (Physics.Raycast(new Ray(ray.origin - normal * moved, ray.direction), out hit, distance))
            {
                return true;
            }
        }
        hit = default;
        return false;
    }
}
