/*
 * A floating enemy that bobs around its starting height, with an amplitude of 6 when idle and 8.5
 * when attacking. Its overrides leave alerted and reloading doing nothing and make attacking only
 * set the timer. Being stunned fires the death gadget, and a balloon hit stops the gadget and
 * kills the enemy after a delay. The pop routine plays sounds, flings its seeker children and then
 * kills the enemy.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using System.Linq;


public class EnemyBalloon : Enemy
{
	public float popJumpForce;

	public float popJumpHeightScale = 3;

	public bool _popped;

	public Vector3 _origin;

	public float sineMovementDist;
	public float sineMovementSpeed;

	public float _seed;

	public EnemyWeapon _deathGadget;
	public float timerFreezeLength;
	public GameObject graphics;

	public override void EnemyStart()
	{
		base.EnemyStart();

		_origin = transform.position;

		// The seed covers roughly one full sine period, so balloons that spawn together bob out of
		// step.
		_seed = Random.Range(0, 6.3f);
	}

    public override void OnSetIdle()
    {
        base.OnSetIdle();

        stateTimer = 0.5f;

        //change sine
        sineMovementDist = 6f;
    }

    public override void OnSetAlerted()
    {
    }

    public override void OnSetStunned()
    {
        base.OnSetStunned();

        //final death ?
        _deathGadget.ActionStart(EnemyWeapon.State.Attacking);
           
    }

    public override void OnSetAttacking()
    {

        stateTimer = attackLengthValue;


        //set new sine offset dist here
        sineMovementDist = 8.5f;


    }

    public override void OnSetReloading()
    {
    }

    public override void EnemyUpdate()
    {
        base.EnemyUpdate();
		// Only Y is rewritten, after the base update; with a distance of 6 and a sine of 0.5, the
		// balloon sits 3 units above its origin.
		transform.position = new Vector3(transform.position.x, _origin.y + (Mathf.Sin(Time.time + _seed) * sineMovementDist), transform.position.z);
	}

    public void OnBalloonHit()
    {
        _deathGadget.StopAction(false);

        //final death after freeze
        stateTimer = timerFreezeLength;
        // Dying with the Damageable source is what counts the balloon toward the enemy total and
        // its wave.
        this.DoActionAfterDelay(() => { Die(DamageSource.Damageable); }, stateTimer);
    }

    public IEnumerator PopRoutine()
    {
        float rate = 0;
        _popped = true;

        PlaySFXAtPoint(_deathEffectSFX, 0.5f, 0.7f);
        yield return this.DelayRoutine(0.1f);

        PlaySFXAtPoint(_deathSFX, 0.8f, 1.0f);
        yield return this.DelayRoutine(0.2f);

        graphics.SetActive(true);

		// Pop the seekers
		for (int i = 0; i < transform.childCount; i++)
		{
			var thisChild = transform.GetChild(i);
			if (thisChild.name.Contains("Shocker"))
			{
				thisChild.GetComponent<Rigidbody>().isKinematic = false;
				var forceDirection = new Vector2(Random.Range(-500f,500f),
					Random.Range(200f, 600f));
				thisChild.GetComponent<Rigidbody>().AddForce(
					new Vector3(forceDirection.x, forceDirection.y,
						Random.Range(-500f,500f)));
                // disable rigidbody collisions
                thisChild.GetComponent<Rigidbody>().detectCollisions = false;
            }
        }

        while (rate < popJumpForce)
        {
            // Rate grows by popJumpForce per second until it reaches popJumpForce, so the wait
            // lasts about one second for any positive value and is skipped when the value is zero
            // or less.
            rate += Time.deltaTime * popJumpForce;
            yield return null;
        }

        //only if balloon has rigidbody
        if (_rigidbody) _rigidbody.isKinematic = false;

        Die(DamageSource.Damageable);
    }

    public override void DieFX()
    {
    }

    public override void DieSFX()
    {
        PlaySFXAtPoint(_deathEffectSFX, 0.5f, 0.7f);
    }
}
