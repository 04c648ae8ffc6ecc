/*
 * Hands out projectiles from the prefabs of each display type, and holds the spawner used for the
 * projectiles enemies burst into when they die.
 */
using UnityEngine;

public class WeaponManager : Singleton<WeaponManager>
{
    public ProjectileBase[] projectilePrefabs;
    public EnemyProjectileSpawner enemyDeathProjectileSpawner;

    /// <summary>A new, inactive projectile of one of the types (the first that has a prefab).</summary>
    public ProjectileBase GetProjectile(int[] displayTypes)
    {
        if (displayTypes == null || projectilePrefabs == null)
        {
            return null;
        }
        foreach (int type in displayTypes)
        {
            if (type >= 0 && type < projectilePrefabs.Length && projectilePrefabs[type] != null)
            {
                var projectile = Instantiate(projectilePrefabs[type]);
                projectile.gameObject.SetActive(false);
                return projectile;
            }
        }
        return null;
    }
}
