/*
 * Fires enemy projectiles of its display types: a burst of count projectiles fanned out by a
 * scatter angle around a direction.
 */
using UnityEngine;

public class EnemyProjectileSpawner : MonoBehaviour
{
    public int[] displayTypes;
    public float speed = 10f;

    public void SpawnProjectileArray(int count, Vector3 position, Quaternion rotation, Transform target, float scatter)
    {
        for (int i = 0; i < count; i++)
        {
            var projectile = WeaponManager.Instance.GetProjectile(displayTypes) as EnemyProjectile;
            if (projectile == null)
            {
                continue;
            }
            float angle = count > 1 ? Mathf.Lerp(-scatter, scatter, i / (float)(count - 1)) * Mathf.Rad2Deg : 0f;
            projectile.Setup(projectile.ProjectileType, position, rotation * Quaternion.Euler(0f, angle, 0f), target, this, 1f, false, null, false);
            projectile.gameObject.SetActive(true);
        }
    }
}
