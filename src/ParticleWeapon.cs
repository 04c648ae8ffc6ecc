/*
 * Weapon that damages through particle collisions. StartAttack restarts the particle system and
 * opens a delay window. OnParticleCollision applies weaponDamage only once that delay has passed
 * and the particles are playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleWeapon : EnemyWeapon
{
    public ParticleSystem weaponParticles;
    public List< ParticleCollisionEvent > collisionEvents;
    public string weaponSFX;
    public float delay;
    public float _delayTimer;

    public bool _attacking = false;

    public override void WeaponStart()
    {
        collisionEvents = new List< ParticleCollisionEvent >();
    }
    public override void StartAttack()
    {
        _delayTimer = delay;
        _isAttacking = true;
        StartAttackMechanic();
    }

    public override void StopAttack()
    {
        StopAttackMechanic();
        _isAttacking = false;
    }

    public override void WeaponUpdate()
    {
        if (_delayTimer > 0f)
            _delayTimer -= Time.deltaTime;
    }

    public void StartAttackMechanic()
    {
        // A running system is stopped first, so each attack starts from a fresh Play.
        if (_attacking == true) {
            StopAttackMechanic();
        }

        if ( weaponParticles != null ) {
            weaponParticles.Play();
            // _attacking turns true only when a particle system is assigned.
            _attacking = true;
        }
    }

    public void StopAttackMechanic() {
        if ( weaponParticles != null ) {
            weaponParticles.Stop();
        }
        _attacking = false;
    }

    public void OnParticleCollision(GameObject other)
    {
        // Example: with delay 0.5, collisions in the first half second after StartAttack do
        // nothing.
        if ( _attacking == false || _delayTimer > 0f) return;
        var damageable = other.GetComponent<IDamagable>();
        if (damageable != null)
            damageable?.OnDamage( new DamageContainer()
            {
                origin = transform.position,
                damage = weaponDamage,
                spawnPosition = transform.position,
            });
    }
}
