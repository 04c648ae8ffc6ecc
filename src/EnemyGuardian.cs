/*
 * Guardian enemy: on start it switches into the guardian idle state. The idle, alerted, stunned,
 * attacking and reloading hooks are overridden without calling the base versions, so the base
 * handling of those transitions does not run for guardians.
 */
using UnityEngine;

public class EnemyGuardian : Enemy
{
	public override void EnemyStart()
	{
		SwitchState(new IdleStateGuardian(HealthState.Healthy));
	}

	public override void OnSetIdle()
	{
		IdleStateGuardian state = new IdleStateGuardian(HealthState.Healthy);
	}

	public override void OnSetAlerted()
	{
		AlertStateGuardian state = new AlertStateGuardian(HealthState.Healthy);
	}

	public override void OnSetStunned()
	{
		StunStateGuardian state = new StunStateGuardian(HealthState.Healthy);
	}

	public override void OnSetAttacking()
	{
		AttackStateGuardian state = new AttackStateGuardian(HealthState.Healthy);
	}

	public override void OnSetReloading()
	{
		ReloadStateGuardian state = new ReloadStateGuardian(HealthState.Healthy);
	}
}
