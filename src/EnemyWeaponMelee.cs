/*
 * Melee weapon that thrusts its holder along local Z in step with the animator's Attack state.
 * While attacking, it damages whatever IDamagable its trigger touches. holdDist shrinks during an
 * attack and eases back to its starting value once the cooldown set by each contact has run out.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyWeaponMelee : EnemyWeapon
{
	public float weaponThrustAmount;
	public float knockbackForce;

    public float kickupForce;

    public float weaponCooldown;
	public float _weaponCooldownTimer = 0f;

	public float _startHoldDist;

    public override void WeaponStart()
    {
        _startHoldDist = holdDist;
    }

    public override void StartAttack()
    {
        // A repeat call while attacking is ignored, so the Attack trigger is not fired again
        // mid-swing.
        if (_isAttacking == true) return;

        base.StartAttack();
    }

    public override void StopAttack()
    {
        base.StopAttack();
    }

    public override void WeaponUpdate()
    {
        if (_isAttacking == true && holdDist > 0f)
        {
            // Dividing by timeScale makes holdDist shrink at four units per real second. Reaching
            // zero clamps it and clears the cooldown.
            holdDist -= Time.deltaTime * (1f / Time.timeScale) * 4f;
            if (holdDist < 0f)
            {
                holdDist = 0;
                _weaponCooldownTimer = 0f;
            }
        }

        // while cooling down after an attack
        if (_weaponCooldownTimer > 0f)
            _weaponCooldownTimer -= Time.deltaTime * (_reloading == true ? 16f : 1f);
        else if (_isAttacking == false )
            _weaponCooldownTimer = 0f;
        
        // if still cooldown after an attack, stopping us from accessing the attack (or is complete)
        if (_weaponCooldownTimer <= 0f)
        {
            holdDist = Mathf.Lerp( holdDist, _startHoldDist, Time.deltaTime * 8f );
        }

        if (_reloading == true) return;

		if (_weaponAnimator != null && _weaponAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName( "Attack" ))
		{
			// normalizedTime % 1 folds looping playback into the range 0..1. With
			// weaponThrustAmount 0.4 the split is at 0.2: t = 0.1 gives 0.5 on the way out, and t
			// = 0.6 gives 1 - 0.4 / 0.8 = 0.5 on the way back.
			var t = _weaponAnimator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime % 1;

			if (t < (weaponThrustAmount * 0.5f))
				f_SetWeaponHolderPosition( t / (weaponThrustAmount * 0.5f), inverse: true );
			else f_SetWeaponHolderPosition( 1f - (t - (weaponThrustAmount * 0.5f)) / (1f - weaponThrustAmount * 0.5f), inverse: true );
		}
		else
		{
            if (_weaponAnimator != null)
            {
                // Outside the Attack state the holder moves back as the current state plays. Near
                // the end of that state (t above 0.97) the rest position snaps to zero.
                var t = _weaponAnimator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime % 1;
                f_SetWeaponHolderPosition( 1f - t );
                if (t > 0.97f)
                    _holderRestPos = Vector3.zero;
            }
            else f_SetWeaponHolderPosition( 0f );
		}

		void f_SetWeaponHolderPosition( float t, bool inverse = false )
        {
            // LerpUnclamped runs along local Z. With inverse it goes from 2 - holdDist to
            // -attackLength; otherwise it goes from holdDist to attackLength. Without a holder
            // nothing changes.
            if (_hasWeaponHolder == true)
                _holderRestPos = Vector3.LerpUnclamped( new Vector3( 0f, 0f, inverse ? (2f - holdDist) : holdDist ), new Vector3( 0f, 0f, inverse ? -attackLength : attackLength ), t );
        }
	}

    public void OnTriggerEnter( Collider other )
    {
        // Contacts count only while attacking and not reloading.
        if (_isAttacking == false || _reloading == true) return;

        var damageable = other.GetComponent<IDamagable>();
		if (damageable != null)
		{
            if (weaponDamage > 0)
            {
	            // takeFromList: true consumes the next crystal drop entry for this hit, and that
	            // entry travels with the damage.
	            var nextData = EnemyCrystalManager.GetFirstNextDropData( takeFromList: true );
	            damageable?.OnDamage( new DamageContainer()
	            {
		            origin = transform.position,
		            damage = weaponDamage,
		            knockbackForce = knockbackForce,
		            kickupForce = kickupForce,
		            crystalDropData = nextData?.data,
                    crystalDataMemoryID = nextData != null ? nextData.Value.children[nextData.Value.index] : default,
                    spawnPosition = transform.position,
	            } );
            }
            else // just insta-kill them
            {
                // With zero or negative weaponDamage, only an IOnDeath that asks for knockback on
                // death, or PlayerHealth, takes a 1-damage hit. Other damageables take nothing.
                var onDeath = damageable as IOnDeath;
                if (onDeath != null && onDeath.AlwaysBeKnockbackedOnDeath())
                    damageable.OnDamage( new DamageContainer()
                    {
                        origin = transform.position,
                        damage = 1,
                        knockbackForce = knockbackForce,
                        kickupForce = kickupForce,
						spawnPosition = transform.position,
                    });
                else if (damageable is PlayerHealth ph)
                    ph.OnDamage( new DamageContainer()
                    {
                        origin = transform.position,
                        damage = 1,
                        knockbackForce = knockbackForce,
                        kickupForce = kickupForce,
						spawnPosition = transform.position,
                    } );
            }
		}

		// Every counted contact restarts the cooldown, even one with no IDamagable.
		_weaponCooldownTimer = weaponCooldown;
	}
}
