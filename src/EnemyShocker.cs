/*
 * Shocker enemy that starts suspended and is driven by telefrag events. Telefrag start moves it
 * into a disarmed FireState, and telefrag end does the same only when m_disarmed is set. A lethal
 * hit plays the disarmed voice line, and alerting plays a voice line by chance.
 */
using System;
using UnityEngine;

public class EnemyShocker : Enemy
{
	public ShockWeapon _shockWeapon;

	public bool m_disarmed;

	public override Transform SearchForTarget()
	{
		Transform result = null;
		// A target exists only when an EnemySpawner sits on this same object, in which case it is
		// that spawner's follow transform. Otherwise the result is null.
		if (GetComponent<EnemySpawner>() != null)
		{
			result = m_spawner.followTransformOnSpawn;
		}
		return result;
	}

	public override void EnemyStart()
	{
		SwitchState(new EnemySuspendState(this._healthState));
	}

	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		bool isDead = base.OnHit(hitPosition, damage, damageSource);
		if (isDead)
		{
			VOEvents.Play(VOEvents.ENEMY_TELEFRAG_SHOCKER_DISARMED);
		}
		return isDead;
	}

	public override void OnSetIdle()
	{
		base.OnSetIdle();
	}

	public override void OnSetAlerted()
	{
		base.OnSetAlerted();
		// The int Random.Range(1, 10) yields 1 to 9, so only 8 or 9 pass, a 2-in-9 chance.
		if (UnityEngine.Random.Range(1, 10) > 7)
		{
			VOEvents.Play(VOEvents.ENEMY_GROUND_SHOCKER_ALERT);
		}
	}

	public override void OnTelefragStart()
	{
		SwitchState(new FireState(HealthState.Disarmed));
	}

	public override void OnTelefragEnd()
	{
		if (m_disarmed)
		{
			SwitchState(new FireState(HealthState.Disarmed));
		}
	}
}
