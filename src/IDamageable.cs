/*
 * Anything a bullet can hit.
 */
using UnityEngine;

public interface IDamageable
{
    bool OnHit(Vector3 hitPosition, int damage, BaseDamageable.DamageSource damageSource = BaseDamageable.DamageSource.Unknown);
}
