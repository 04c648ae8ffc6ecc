/*
 * A projectile fired by an enemy: Setup places and aims it for its spawner and hands it the action
 * to run when it ends; FadeAndDespawn removes it.
 */
using System;
using UnityEngine;

public class EnemyProjectile : ProjectileBase
{
    public int ProjectileType;
    public EnemyProjectileSpawner _spawner;
    public Transform _homingTarget;
    public float _speedMultiplier = 1f;
    public bool _ignoreShip;
    public bool _fromPlayerSide;
    public Action<EnemyProjectile> _onEnd;

    public void Setup(int projectileType, Vector3 position, Quaternion rotation, Transform homingTarget, EnemyProjectileSpawner spawner, float speedMultiplier, bool ignoreShip, Action<EnemyProjectile> onEnd, bool fromPlayerSide)
    {
        ProjectileType = projectileType;
        transform.SetPositionAndRotation(position, rotation);
        _homingTarget = homingTarget;
        _spawner = spawner;
        _speedMultiplier = speedMultiplier;
        _ignoreShip = ignoreShip;
        _onEnd = onEnd;
        _fromPlayerSide = fromPlayerSide;
    }

    public void FadeAndDespawn()
    {
        Destroy(gameObject);
    }
}
