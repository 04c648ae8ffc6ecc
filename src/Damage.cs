/*
 * One hit: who dealt it, where and in which direction it landed, how much damage it carries, what
 * protection it ignores and what kind of source it came from. Explosions scale their damage with
 * the distance from the blast through ExplosionDamageAmountCalculation.
 */
using UnityEngine;

public class Damage
{
    public GameObject _fromObject;
    public GameObject _from;
    public Transform _sender;
    public ProjectileBase _projectile;
    public Vector3 _point;
    public Vector3 _normal;
    public Vector3 _direction;
    public float _directionRandomness;
    public float _force;
    public int _damage;
    public Protection _protection;
    public bool _protectionVulnerable;
    public bool _noOcclusion;
    public bool _destructiveProjectile;
    public BaseDamageable.DamageSource _damageSource;

    public Damage()
    {
    }

    public Damage(int damage, float force, Vector3 point)
    {
        _damage = damage;
        _force = force;
        _point = point;
    }

    /// <summary>
    /// Full damage at the blast origin, falling linearly to none at radius, measured to the hit
    /// object (the sender) or else to the hit point. Without falloff the damage is returned whole.
    /// </summary>
    public float ExplosionDamageAmountCalculation(Damage damage, Vector3 origin, float radius, bool falloff)
    {
        if (!falloff || radius <= 0f)
        {
            return damage._damage;
        }
        Vector3 target = damage._sender != null ? damage._sender.position : damage._point;
        return damage._damage * Mathf.Clamp01(1f - Vector3.Distance(origin, target) / radius);
    }
}
