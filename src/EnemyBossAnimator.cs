/*
 * Drives the boss's child Animator. Animations are set as triggers named after the Animation enum,
 * and beam, vulnerable and moving states are Animator booleans. Movement values go to two springs
 * instead of the Animator.
 */
using UnityEngine;

public class EnemyBossAnimator : MonoBehaviour
{
	public Animation _lastAnimation;
	public SpringFloat _movementXSpring;
	public SpringFloat _movementYSpring;
	public Animator _animator;

	/// <summary>
	/// The previous trigger is reset before the new one is set, so an unconsumed old trigger can't
	/// fire later. Each enum name must match a trigger in the Animator controller.
	/// </summary>
	public void PlayAnimation(Animation newAnim)
	{
		_animator.ResetTrigger(_lastAnimation.ToString());
		_lastAnimation = newAnim;
		_animator.SetTrigger(_lastAnimation.ToString());
	}

	public void SetBeam(bool beam)
	{
		_animator.SetBool("Beam", beam);
	}

	public void SetVulnerable(bool vulnerable)
	{
		_animator.SetBool("Vulnerable", vulnerable);
	}

	public void TriggerDeathBlow()
	{
		_animator.StopPlayback();
		// Cuts to the DeathBlowEvent state on layer 0 from its start over 0.2 seconds.
		// PlayAnimation then makes DEATHBLOW_HIT the last animation, so the next PlayAnimation
		// resets it.
		_animator.CrossFadeInFixedTime("DeathBlowEvent", 0.2f, 0, 0);
		PlayAnimation(Animation.DEATHBLOW_HIT);
	}

	public void SetMoving(bool moving) {
		_animator.SetBool("Moving", moving);
	}

	public void UpdateMovementParameters(Vector2 movement)
	{
		_movementXSpring.SetValue(movement.x);
		_movementYSpring.SetValue(movement.y);
	}

	/// <summary>
	/// Runs in the editor, so the Animator reference is filled again from the children whenever the
	/// component changes.
	/// </summary>
	public void OnValidate()
	{
		_animator = GetComponentInChildren<Animator>();
	}

	public enum Animation {
		NONE,
		IDLE,
		BUFF,
		ATTACK_KIBLAST,
		ATTACK_LONG,
		ATTACK_CHARGEBALL_TRIPLE,
		ATTACK_GROUND,
		ATTACK_UNDERHAND_LOB,
		HIT_1,
		STUN,
		DIE,
		DEATH_PERFORMANCE,
		DEATHBLOW_HIT,
		STUN_BACK,
		ATTACK_BEAM
	};
}
