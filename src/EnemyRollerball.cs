/*
 * Rolling enemy that chases the ship. While it can act, FixedUpdate frees the rigidbody and
 * accelerates it toward the ship whenever a short downward ray finds ground. In the same step it
 * eases drag toward the ground or the air value. When it cannot act it is frozen upright.
 * Collisions push other enemies apart and deal bump damage to any ship part hit.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class EnemyRollerball : Enemy
{
	public Rigidbody _r;

	// The roller winds up in the manager's windup effect before it charges.
	public void PlayRollerballWindupFX()
	{
		if (EnemyManager.instance) EnemyManager.instance.SpawnParticleEffect("RollerballWindup", base.transform.position, true, this);
	}

	public Collider _c;

	[Header("Rollerball")]
	public int bumpDamage;

	public int enemyKnockbackDamage;

	public float rollSpeed;

	public float alertJumpForce;

	public float knockoutForce;

	public float knockback;

	public float velocityKnockbackThreshold;

	public float timeBetweenJumps;

	public float jumpTimer;

	public float minJumpDistance;

	public float groundDrag;

	public float airDrag;

	public override void EnemyStart()
	{
		_r = GetComponentInChildren<Rigidbody>();
		_c = GetComponentInChildren<Collider>();
	}

	public void FixedUpdate()
	{
		EnemyFixedUpdate();
		if (canAct)
		{
			_r.constraints = RigidbodyConstraints.None;
			Vector3 normalized = (Singleton<ShipManager>.Instance.ShipCollider.transform.position - _r.transform.position).normalized;
			if (IsGrounded())
			{
				// The pull is 2880 units/s² along the direction to the ship, raised by 60% of
				// SpeedBoost and scaled by the timescale.
				_r.GetComponent<Rigidbody>().AddForce(normalized * 2880f * (1f + TimeEffectsManager.SpeedBoost * 0.6f) * FixedSpeedCache.Timescale, ForceMode.Acceleration);
				// Mathf.Lerp clamps its factor to 1, so at timescale 1 with no boost the drag
				// jumps straight to groundDrag. At timescale 0.5 it moves halfway each step.
				_r.drag = Mathf.Lerp(_r.drag, groundDrag, 1f * (1f + TimeEffectsManager.SpeedBoost) * FixedSpeedCache.Timescale);
				_r.angularDrag = Mathf.Lerp(_r.angularDrag, groundDrag, 1f * (1f + TimeEffectsManager.SpeedBoost) * FixedSpeedCache.Timescale);
			}
			else
			{
				_r.drag = Mathf.Lerp(_r.drag, airDrag, 1f * (1f + TimeEffectsManager.SpeedBoost) * FixedSpeedCache.Timescale);
				_r.angularDrag = Mathf.Lerp(_r.angularDrag, airDrag, 1f * (1f + TimeEffectsManager.SpeedBoost) * FixedSpeedCache.Timescale);
			}
		}
		else
		{
			// While it cannot act, the body is locked, its rotation is reset and its drag is set
			// to a fixed 1.
			_r.constraints = RigidbodyConstraints.FreezeAll;
			_r.transform.localEulerAngles = Vector3.zero;
			_r.drag = 1f;
		}
	}

	public bool IsGrounded()
	{
		RaycastHit hitInfo;
		// The ray starts one unit above the pivot and is 1.1 long, so only ground within 0.1 below
		// the pivot counts, on the layers in the mask.
		return Physics.Raycast(base.transform.position + Vector3.up, -Vector3.up, out hitInfo, 1.1f, 61952);
	}

	public override void OnSetAlerted()
	{
		PlayRollerballWindupFX();
		// The collider is disabled and re-enabled in the same call, and the child body is snapped
		// back to the root.
		_c.enabled = false;
		_c.enabled = true;
		_r.transform.localPosition = Vector3.zero;
	}

	public void OnCollisionEnter(Collision c)
	{
		if (HealthState != HealthState.Dead)
		{
			if (c.gameObject.tag == "EnemyCollider")
			{
				// Both bodies get the same knockback impulse along the horizontal line between
				// their centres, pointing away from each other, with height ignored.
				Vector3 normalized = new Vector3(_r.transform.position.x - c.transform.position.x, 0f, _r.transform.position.z - c.transform.position.z).normalized;
				Vector3 normalized2 = new Vector3(c.transform.position.x - _r.transform.position.x, 0f, c.transform.position.z - _r.transform.position.z).normalized;
				_r.AddForce(normalized * knockback, ForceMode.Impulse);
				c.rigidbody.AddForce(normalized2 * knockback, ForceMode.Impulse);
			}
			ShipDamageable componentInChildren = c.gameObject.GetComponentInChildren<ShipDamageable>();
			if (componentInChildren != null)
			{
				// Any ShipDamageable on the struck object or its children takes bumpDamage with
				// knockoutForce applied from this enemy's position. This is checked for every
				// collision, not only enemy ones.
				componentInChildren.Damage(new Damage(bumpDamage, knockoutForce, base.transform.position));
			}
		}
	}
}
