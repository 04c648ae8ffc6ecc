/*
 * On collision, hits the touched damageable with that damageable's remaining health, or with
 * _collisionEnterDamage when it is positive, unless the damageable's type is listed in
 * excludeTypes.
 */
using UnityEngine;

public class BreakableTrigger : MonoBehaviour
{
    public BaseDamageable.DamageableType[] excludeTypes;

    public int _collisionEnterDamage;

    public void OnCollisionEnter(Collision c)
    {
        foreach (BaseDamageable.DamageableType type in excludeTypes)
        {
            // Entries equal to 0 in excludeTypes never exclude anything.
            if (c.collider.GetComponent<BaseDamageable>()?.GetDamageableType() == type && type != 0) return;
        }

        BaseDamageable target = c.collider.GetComponent<BaseDamageable>();
        if (target)
        {
            int damage = target._health;
            if (_collisionEnterDamage > 0) damage = _collisionEnterDamage;
            target.OnHit(GetComponent<Collider>().GetBounds().Center(), damage, BaseDamageable.DamageSource.Trigger);
        }
    }
}
