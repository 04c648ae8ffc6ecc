/*
 * A projectile that steers toward the player's bullet aim point on every physics step, turning
 * only around the world up axis, before the base drag and gravity are applied.
 */
using UnityEngine;

public class ProjectileHoming : ProjectileBase
{
	public float maxRadiansDelta = 2;
	public float maxMagnitudeDelta = 2;
	public override void Setup () {
		base.Setup ();
	}

	public override void OnSpawn (Vector3 origin, Vector3 forward) {
		_damageTarget = DamageTarget.Damageable;
		_initialDamageTarget = _damageTarget;
		canBeParryedByPlayerProjectile = false;
		hitDamageable = false;

        _freezeMovement = false;
		base.OnSpawn(origin, forward);
	}

	public override void UpdateProjectileVelocity () {
		var targetPos = PlayerInput.instance.player.bulletAimPoint.position;
		var currentVel = _velocity;
		var angle = Vector3.SignedAngle(_velocity, targetPos - transform.position, Vector3.up);
		// The velocity turns toward the target heading by at most maxRadiansDelta radians per
		// second. Its length moves toward maxMagnitudeDelta by at most maxMagnitudeDelta per
		// second.
		var newVel = Vector3.RotateTowards(currentVel, Quaternion.AngleAxis(angle, Vector3.up) * currentVel.normalized * maxMagnitudeDelta, maxRadiansDelta * Time.fixedDeltaTime, maxMagnitudeDelta * Time.fixedDeltaTime);
        _velocity = newVel;
        base.UpdateProjectileVelocity();
	}
}
