/*
 * A projectile the player fired: it flies along its direction; split projectiles keep their
 * children; hitting an enemy forcefield damages the forcefield and ends the projectile.
 */
using UnityEngine;

public class PlayerProjectile : MonoBehaviour
{
    public const int FORCEFIELD_DAMAGE = 1;
    public PlayerProjectile[] children;
    public Vector3 direction = Vector3.forward;

    public Vector3 GetWorldDirection()
    {
        return transform.TransformDirection(direction).normalized;
    }

    public void OnForcefieldHit(Vector3 hitPoint, Vector3 forcefieldCenter, BaseDamageable forcefield)
    {
        if (forcefield != null)
        {
            forcefield.OnHit(hitPoint, FORCEFIELD_DAMAGE);
        }
        Destroy(gameObject);
    }
}
