/*
 * Helpers that apply the physical side of damage.
 */
using UnityEngine;

public static class DamagePack
{
    public static void PushRigidbodies(Rigidbody rb, Vector3 explosionPoint, float explosionForce, float explosionRadius, float explosionUpwardsModifier)
    {
        if (rb != null)
        {
            rb.AddExplosionForce(explosionForce, explosionPoint, explosionRadius, explosionUpwardsModifier);
        }
    }
}
