/*
 * Forcefield bubble enemy. Player contact with its trigger is passed to the child
 * ForcefieldWeapon, and any hit pops it. OnHit removes it from the map and fires a burst of ten
 * projectiles from the nearest ship's homing target toward the hit point. It then runs Die, which
 * turns off card collection and plays the burst sound before the base death. DieFX plays the pop
 * effects and hides the mesh.
 */
using UnityEngine;

public class EnemyForcefield : Enemy
{
	public Collider _forcefieldCollider;

	public Collider _forcefieldColliderInterior;

	public Collider _forcefieldColliderTrigger;

	public ForcefieldWeapon _forcefieldWeapon;

	public static float RADIUS_DEFAULT;

	public static float RADIUS_SCALE_FIX;

	public ParticleSystem bubblePopParticles;

	public Animation FX_BubblePop;

	public override void EnemyStart()
	{
		_forcefieldWeapon = GetComponentInChildren<ForcefieldWeapon>();
	}

	// The player coming into the forcefield's trigger raises its shock area; leaving lowers it.
	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player")) _forcefieldWeapon.OnPlayerEnter();
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player")) _forcefieldWeapon.OnPlayerExit();
	}

	public void SetRadiusOverride(float radius)
	{
		// The outer collider is scaled to four times the radius and the interior to 3.96 times, so
		// the interior sits one percent inside the shell. Both are multiplied by RADIUS_SCALE_FIX,
		// so radius 1 gives 4 and 3.96 times the fix.
		_forcefieldCollider.transform.localScale = new Vector3(radius * 4f, radius * 4f, radius * 4f) * RADIUS_SCALE_FIX;
		_forcefieldColliderInterior.transform.localScale = new Vector3(radius * 3.96f, radius * 3.96f, radius * 3.96f) * RADIUS_SCALE_FIX;
	}

	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		// Every hit is lethal: the damage value is never read, and true is always returned.
		RemoveEnemyFromMap();
		float scale = base.transform.localScale.x;
		Vector3 targetPosition = HomingProjectile.GetHomingProjectileTarget(EnemyDetector.GetClosestShip(base.transform.position, true, false), 2f);
		// Projectiles spawn at the ship target and face along this vector, from the target toward
		// the hit point.
		Vector3 forward = hitPosition - targetPosition;
		// Bubbles scaled above RADIUS_DEFAULT scatter by 0.4 per unit of scale, so scale 2 gives
		// 0.8. Bubbles at or below it fire with no scatter.
		float scatter = 0.4f * scale;
		if (scale <= EnemyForcefield.RADIUS_DEFAULT)
		{
			scatter = ShipDamageable.SCATTER_NONE;
		}
		Singleton<WeaponManager>.Instance.enemyDeathProjectileSpawner.SpawnProjectileArray(10, targetPosition, Quaternion.LookRotation(forward, Vector3.up), null, scatter);
		Die(damageSource);
		return true;
	}

	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		base.DisableCardCollection = true;
		FMODAudioManager.PlayOneShotAt(VOEvents.ENEMY_ELECTRIC_BUBBLE_BURST, base.transform.position);
		base.Die(damageSource);
	}

	public override void DieFX()
	{
		if (bubblePopParticles != null)
		{
			bubblePopParticles.Play();
		}
		if (FX_BubblePop != null)
		{
			FX_BubblePop.Play();
		}
		// GetComponentInChildren also checks this object, so the first MeshRenderer found here or
		// below is hidden. The particles and animation are skipped when they are unassigned.
		GetComponentInChildren<MeshRenderer>().enabled = false;
	}

	public override void OnSetAttacking()
	{
		AttackState state = new AttackState(HealthState.Healthy);
	}
}
