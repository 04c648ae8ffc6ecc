/*
 * Enemy weapon that fires projectiles in one of three patterns chosen by fireData.pattern.
 * StartAttack primes _fireTimer and the pattern's axes. Each tick, WeaponUpdate compares
 * _fireTimer with fireFrequency to fire single shots (Raycast), walk the spread table (Burst) or
 * fire rings (Circular). FireProjectile instantiates each shot from the projector handed out by
 * ProjectilePoolIndex. Shots kept in the 60-slot _currentProjectiles array can be cancelled
 * together by TryDestroySiblingProjectiles or destroyed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileWeapon : EnemyWeapon
{
	public static Dictionary< string, bool > preloadDict = new();
	public const int PROJECTILES_PER_FRAME_MAX = 60;

    public int _projectilesPerFrame = 3;

	public string projectilePath;
	public int preloadObjectPool = 5;

	public ProjectileFireData fireData;

    public float _fireTimer;

    public bool _attacking;
    public int _projectileIndex;

	public GameObject projectilePrefab;

    public Vector3 _circularForward;
    public Vector3 _circularUp;

    public ProjectileBase[] _currentProjectiles;

	public bool cancelProjectileBurstOnDamageableDestroy = false;

	public override void WeaponStart()
	{
		// Only a missing or empty array is replaced, so a filled one is kept.
		if (_currentProjectiles == null || _currentProjectiles.Length == 0)
		{
			_currentProjectiles = new ProjectileBase[60]
			{
				null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
				null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
				null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
				null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
			};
		}
	}

	public void OnDestroy()
	{
		// Every tracked projectile is destroyed along with this weapon, and the array is then
		// dropped.
		if (_currentProjectiles != null)
		{
			for (var i = 0; i < _currentProjectiles.Length; i++)
			{
				if (_currentProjectiles[i] != null)
				{
					Destroy( _currentProjectiles[i].gameObject );
					_currentProjectiles[i] = null;
				}
			}
		}
		_currentProjectiles = null;
	}

    public override void StartAttack()
    {
        // Starting the timer at a full period makes the first timed shot due on the next
        // WeaponUpdate.
        _fireTimer = fireData.fireFrequency;
        _attacking = _isAttacking = true;
        _projectileIndex = 0;

		switch (fireData.pattern)
        {
            case ProjectileFireData.Pattern.Raycast:
            {
                // Raycast fires at once, one unit ahead of the holder unless isBurstFire is set. A
                // ProjectileRay is told to stop at the player's position, and the timer is zeroed
                // so the next shot waits a full period.
                var proj = FireProjectile(fireData.isBurstFire == false
                    ? weaponHolder.transform.position + weaponHolder.transform.forward
                    : weaponHolder.transform.position, weaponHolder.transform.forward);

                if (proj is ProjectileRay) { ((ProjectileRay)proj).SetStopPos( LevelManager.instance.playerController.transform.position ); }
                _fireTimer = 0f;
                break;
            }
            case ProjectileFireData.Pattern.Burst:
				// spread projectiles

				_circularForward = weaponHolder.transform.forward;
				_circularUp = weaponHolder.transform.up;
				// Burst fires its first shot straight ahead into slot 0. The later spread
				// rotations use the axes captured just above, frozen at this moment.
				if (_projectileIndex == 0)
                {
					_currentProjectiles[_projectileIndex] =
	                    FireProjectile(weaponHolder.transform.position, weaponHolder.transform.forward);
					_projectileIndex++;
				}
                break;
            case ProjectileFireData.Pattern.Circular:
				// the rings turn around the weapon's forward
				_circularForward = weaponHolder.transform.forward;
				_circularUp = weaponHolder.transform.up;
                break;
        }
    }

    public override void StopAttack()
    {
		_attacking = _isAttacking = false;
	}

    public override void WeaponUpdate()
	{
		if (_attacking == true && fireData.fireFrequency > 0f)
		{
			switch (fireData.pattern)
			{
				case ProjectileFireData.Pattern.Raycast:
				{
					// Subtracting one period instead of zeroing the timer keeps the overshoot, so
					// shots stay on schedule when frames run long.
					if (_fireTimer < fireData.fireFrequency) break;
					FireProjectile(fireData.isBurstFire == false
						? weaponHolder.transform.position + weaponHolder.transform.forward
						: weaponHolder.transform.position, weaponHolder.transform.forward);
					_fireTimer -= fireData.fireFrequency;
					break;
				}

				case ProjectileFireData.Pattern.Burst:
				{
					// spread projectiles
					if (_fireTimer > fireData.fireFrequency)
					{
						// delta is how far past the period the burst is, as a share of
						// timeToFireAll. Example: with 10 spread entries, timeToFireAll 0.5 and
						// 0.25 s past the period, delta is 0.5 and expectedIndex is 5, so the
						// entries not yet fired up to index 5 go out this frame.
						var delta = (_fireTimer - fireData.fireFrequency) / fireData.timeToFireAll;
						var expectedIndex = (int)(fireData.spread.Length * delta);
						for (var i2 = _projectileIndex; i2 < fireData.spread.Length &&
						                 i2 <= expectedIndex &&
						                 i2 <= _projectileIndex + PROJECTILES_PER_FRAME_MAX &&
						                 _projectileIndex < fireData.spread.Length; i2++)
						{
							// Each spread entry turns the holder's forward by x degrees about the
							// captured up axis and by y degrees about the captured forward axis.
							_currentProjectiles[_projectileIndex] = FireProjectile(weaponHolder.transform.position,
								Quaternion.AngleAxis(fireData.spread[i2].x, _circularUp) *
								Quaternion.AngleAxis(fireData.spread[i2].y, _circularForward) * weaponHolder.transform.forward);
							_projectileIndex++;
						}
						// After the last entry the timer is zeroed.
						if (_projectileIndex >= fireData.spread.Length)
						{
							// end
							_fireTimer = 0f;
						}
					}
					break;
				}

				case ProjectileFireData.Pattern.Circular:
				{
					if (fireData.fireFrequency > 0)
					{
						if (_fireTimer >= fireData.fireFrequency)
						{
							// The loop catches up missed periods, firing one ring per period. Ring
							// angles step by 360 / projectilesPerBurst around the captured
							// forward, so 8 per burst gives 45 degrees. Each ring is tilted about
							// the up axis by circleOffsetX plus a sine wobble on _projectileIndex,
							// and its slots wrap modulo the array length.
							while (_fireTimer >= fireData.fireFrequency)
							{
								// fire around in circle
								for (int i = 0; i < fireData.projectilesPerBurst; i++)
									_currentProjectiles[(_projectileIndex + i) % _currentProjectiles.Length] = FireProjectile(weaponHolder.transform.position,
										Quaternion.AngleAxis((_projectileIndex + i) / (float)fireData.projectilesPerBurst * 360f, _circularForward) *
										Quaternion.AngleAxis(fireData.circleOffsetX + fireData.circleOffsetOscillateX *
										                     Mathf.Sin(_projectileIndex * fireData.circularProjectileOscillationX), _circularUp) * weaponHolder.transform.forward);

								_projectileIndex += fireData.projectilesPerBurst;
								_fireTimer -= fireData.fireFrequency;
							}
						}
					}
					else
					{
						// fire as many as possible
						var iterationMax = Mathf.Min( _projectilesPerFrame, fireData.projectilesPerBurst );
						for (var i = 0; i < iterationMax; i++)
						{
							_currentProjectiles[_projectileIndex + i] = FireProjectile(weaponHolder.transform.position,
								Quaternion.AngleAxis( _projectileIndex / (float)fireData.projectilesPerBurst * 360f, _circularForward) *
								Quaternion.AngleAxis( fireData.circleOffsetX + fireData.circleOffsetOscillateX *
								                                              Mathf.Sin(_projectileIndex * fireData.circularProjectileOscillationX), _circularUp ) * weaponHolder.transform.forward);

							_projectileIndex += 1;

							if (_projectileIndex >= fireData.projectilesPerBurst)
							{
								_projectileIndex = 0;
								_circularForward = Quaternion.AngleAxis( fireData.circleRotation, weaponHolder.transform.up ) * _circularForward;
							}
						}
					}
					break;
				}
			}
		}

		// After any pattern, once a full period has built up, the index restarts at 0. A period is
		// taken off the timer only if something was fired.
		if (_fireTimer >= fireData.fireFrequency)
		{
			if ( fireData.fireFrequency > 0f && _projectileIndex > 0) _fireTimer -= fireData.fireFrequency;
            _projectileIndex = 0;
        }
        // The timer advances by scaled frame time after the checks, so this frame's time counts
        // from the next update.
        _fireTimer += Time.deltaTime;
	}

    public ProjectileBase FireProjectile( Vector3 position, Vector3 forward )
    {
		// GetIncrement hands out a projector. The ProjectileBase is looked for on it first and
		// then in its children.
		var projectorIndex = ProjectilePoolIndex.GetIncrement(out var currentProjector);
		var currentProjector_projectorIndex = currentProjector.projectors[projectorIndex];
		var p = currentProjector_projectorIndex.GetComponent<ProjectileBase>();
		if (p == null) p = currentProjector_projectorIndex.GetComponentInChildren<ProjectileBase>();
		// The rotation passed here is replaced when transform.forward is set below. The copy is
		// unparented so that it moves on its own.
		var t = GameObject.Instantiate(p.gameObject, position, Quaternion.Euler(forward));
		t.transform.parent = null;
		t.name = p.name + " - Instance";
		t.transform.forward = forward;
		var p2 = t.GetComponent<ProjectileBase>();
		p2.position = position;
		p2.forward = forward;
		p2.OnSpawn(position, forward);
		// The returned component belongs to the spawned copy, not to the projector.
		return t.GetComponent<ProjectileBase>();
    }

    public void TryDestroySiblingProjectiles(ProjectileBase projectile)
	{
		// Does nothing unless cancelProjectileBurstOnDamageableDestroy is set.
		if ( cancelProjectileBurstOnDamageableDestroy == false || _currentProjectiles == null ) return;

		for (int i = 0; i < _currentProjectiles.Length; i++)
		{
			// The projectile passed in, empty slots and dead projectiles are skipped. Each other
			// live projectile gets a fresh batch of drop data before it is destroyed, and the
			// attack then stops.
			if (_currentProjectiles[i] == null || _currentProjectiles[i] == projectile || _currentProjectiles[i].IsProjectileAlive == false) continue;

			var crystals = EnemyCrystalManager.GetNextDropDatas();
			_currentProjectiles[i]?.OnProjectileDamagedByDestroyed(crystals);
			GameObject.Destroy( _currentProjectiles[i].gameObject );
		}

		StopAttack();
	}
}
