/*
 * Finds live bullets: the nearest one to an enemy is what a roaming tripwire aims at.
 */
using UnityEngine;

public static class BulletCache
{
    public static Bullet GetNearestBullet(Component from)
    {
        Bullet nearest = null;
        float best = float.MaxValue;
        foreach (var bullet in Object.FindObjectsOfType<Bullet>())
        {
            float d = (bullet.transform.position - from.transform.position).sqrMagnitude;
            if (d < best)
            {
                best = d;
                nearest = bullet;
            }
        }
        return nearest;
    }
}
