/*
 * A mine that sticks to what it first touches while it is moving, then counts down its lifetime
 * and explodes through the base end-of-lifetime path. While stuck it beeps at an interval that is
 * multiplied after each beep. Stick sets _freezeMovement, and from then on collisions fall through
 * to the base ProjectileBase handling.
 */
using UnityEngine;

public class ProjectileMine : ProjectileBase
{
	public float _beepIntervalInit;
	public float _beepInterval;
	public float _beepIntervalMultiplier;
	public float _nextBeep;

	public const string SFX_STICK = "IMPACT_PROJECTILE_MINE_STICK";
	public const string SFX_BEEP = "MINE_BEEP";
	public const string SFX_ACTIVATE = "MINE_ACTIVATE";

	public ProjectileBase.ProjectileHit _stuckHit;
	public bool _modifyLifetimeOnStick = false;
	public static float _lifetimeAfterStick = 3.5f;

	public override void Setup()
	{
		base.Setup();

		_beepInterval = _beepIntervalInit;
		_nextBeep = _beepInterval;
	}

	public override bool OnCollide(ProjectileBase.ProjectileHit hit, bool testDamageable) {
		bool collided = false;
		if (_freezeMovement == false) { 
			// The mine sticks only when the hit has no collider or its collider is tagged
			// Damageable. Any other collider leaves the mine moving and reports no collision.
			var isParryCollider = !Utility.EqualsUnityNull(hit.collider) && !hit.collider.CompareTag(Tags.Damageable);
			if (isParryCollider == false) {
				Stick(hit);
				collided = true;
			}
		}
		else {
			collided = base.OnCollide(hit, testDamageable);
		}

		if (collided) {
			// Special case
			if (Utility.EqualsUnityNull(hit.collider))
			{
				// With no collider, the point is replaced by the result of an edge cast. The ray
				// starts 8 units above hit.point + hit.normal and runs along the normal's
				// direction, and the edge's collider is adopted when one is found.
				var point = hit.point + hit.normal;
				Utility.GetEdgeRaycastHit(new Ray(point.PlusY(8f), Utility.QuickDirection(hit.normal)), hit.normal, 15.0f, 2.5f, out var edgeHit);
				hit.point = edgeHit.point;
				if (edgeHit.collider != null && hit.collider != edgeHit.collider)
					hit.collider = edgeHit.collider;
			}

			if (_modifyLifetimeOnStick) {
				// _lifetimeAfterStick is static, so the value is shared by every mine. The timer
				// is not reset, so a mine that flew for 2 seconds ends its lifetime 1.5 seconds
				// after sticking.
				_currentLifetime = _lifetimeAfterStick;
			}
		}

		return collided;
	}

	public void Stick(ProjectileBase.ProjectileHit hit) {
		_freezeMovement = true;
		_velocity = Vector3.zero;
		_stuckHit = hit;
		PlayOneShotSFX(SFX_STICK, transform, null, false);
		
	}

	public override void OnEndLifetime()
	{
		base.OnEndLifetime();
		_isAlive = false;
	}

	public override void ExplodeFX() {
		base.ExplodeFX();
	}

	public override void OnSpawn(Vector3 origin, Vector3 forward)
	{
		base.OnSpawn(origin, forward);

		_beepInterval = _beepIntervalInit;
		_nextBeep = _beepInterval;
	}

	public override void UpdateTime(float deltaTime) {
		base.UpdateTime(deltaTime);

		// The beep countdown runs only while the mine is stuck.
		if (_freezeMovement == true) {
			_nextBeep -= deltaTime;
			if (_nextBeep <= 0) {
				// The interval is scaled after each beep. For example, with an initial value of 1
				// and a multiplier of 0.8, the beeps come after gaps of 1, 0.8, 0.64 and so on.
				_beepInterval *= _beepIntervalMultiplier;
				_nextBeep = _beepInterval;

				PlayOneShotSFX(SFX_BEEP, transform, _r, false);
			}
		}
	}
}
