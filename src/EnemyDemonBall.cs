using System.Collections;
using UnityEngine;

public class EnemyDemonBall : Enemy
{
	public Vector3 _v;

	[Header("Demon Ball")]
	public float _drag = .8f;

	public Rigidbody _r;

	public float chaseSpeed;

	public float chaseSpeedArmed;
	public Vector2 chaseSpeedMultiplierByDistanceRange;

	public float rotateToVelocitySpeed;
	public float bounceSpeed;

	public float attackRadius;
	public LayerMask attackLayerMask;

	public float hitPlayerUpForce;
	public float hitPlayerForce;
	public int hitDamage;

	public bool _disabled;
	public bool _armed;

	public ParticleSystem glowParticle;
	public Vector3 _glowParticleStartSize;
	public SpringFloat _glowParticleScaleSpring;

	//Moving Randomly
	public bool canMove;
	public float movementNoiseAmount;
	public float movementNoiseFrequency;
	public AnimationCurve movementNoiseByDistanceToTargetCurve;

	//Armed status
	public float armDistance;
	public float armedTimeBeforeExplosion;
	public float armedPulseInterval;
	public float armedPulseIntervalMult;
	public float armedPulseIntervalMin;
	public ParticleSystem armedPulseParticles;
	public const string SFX_PULSE = "ENEMY_DEMONBALL_PULSE";

	public bool _canDamagePlayer;

	public float distanceToTarget;

	public Coroutine _armedRoutine;

	public const float HALF_HEIGHT = 1.35f;
	public const float barrelExplosionPushForce = 80f;
	public const float barrelExplosionPushUpFactor = 44f;

	public Collider[] _colliderHits;
	public float explosionRadius = 3f;

	public override void EnemyStart()
	{
		base.EnemyStart();

		_r = GetComponent<Rigidbody>();

		_glowParticleStartSize = glowParticle.transform.localScale;

		_glowParticleScaleSpring.SetValue(.7f);
	}

	public void FixedUpdate()
	{
		switch (_brains.state)
		{
			case State.Alerted:
				transform.localRotation = Quaternion.identity;

				break;

			case State.Attacking:
				break;

			case State.Idle:
				_r.velocity = _r.velocity.ScaleXZ(.9f);

				break;

			case State.Stunned:
				break;
		}

		_v = _r.velocity;
	}

	public void UpdateAttack() {

		if (_disabled)
		{
			return;
		}

		var deltaTime = Time.deltaTime;
		var velocity = _r.velocity;

		if (_armed)
		{
			float armedTimeLeftNormalized = 1 - ((Time.time - _brains.insideTime) / armedTimeBeforeExplosion);
			float maxSpeed = Mathf.Lerp(chaseSpeedArmed, chaseSpeedArmed * 20f, 1f - (armedTimeLeftNormalized * armedTimeLeftNormalized));
			UtilityMath.SmoothDamp(ref velocity, UtilityMath.GetDirectionFromPoints(transform.position, _target.position) * maxSpeed, 4f, deltaTime);
		}
		else
		{
			Vector3 targetPosition = _target.position;

			var distanceToTargetNormalized = Mathf.InverseLerp(chaseSpeedMultiplierByDistanceRange.x, chaseSpeedMultiplierByDistanceRange.y, Vector3.Distance(targetPosition, transform.position));
			var targetVelocity = UtilityMath.GetDirectionFromPoints(transform.position, targetPosition) * chaseSpeed;

			UtilityMath.SmoothDamp(ref velocity, targetVelocity * Mathf.Lerp(.25f, 2f, distanceToTargetNormalized), 4f, deltaTime);
			transform.position += velocity * deltaTime;
		}

		if (movementNoiseAmount > 0)
		{
			velocity += new Vector3(.54f * movementNoiseAmount * (Mathf.PerlinNoise(0, Time.time * movementNoiseFrequency + 10f) - 0.5f), 0, .55f * movementNoiseAmount * (Mathf.PerlinNoise(0, Time.time * movementNoiseFrequency - 10f) - 0.5f)) * 14f * movementNoiseByDistanceToTargetCurve.Evaluate(1 - (distanceToTarget / armDistance));
		}

		//Always face the direction we're going!
		transform.LookAt(transform.position + velocity);
		_r.velocity = velocity;
	}

	public override void OnUpdate(float deltaTime)
	{
		if (_brains.state != State.Stunned)
		{
			_canDamagePlayer = false;
		}

		if (canMove && _brains.state != State.Stunned)
		{
			if (_brains.state == State.Attacking && !_disabled)
			{
				UpdateAttack();
			}
		}

		if (_target == null)
		{
			return;
		}

		var distanceToTarget = Vector3.Distance(transform.position, _target.position);
		this.distanceToTarget = distanceToTarget;

		if (distanceToTarget <= attackRadius)
		{
			if (_canDamagePlayer)
			{
				OnAttackEnd();
			}
		}

		if (distanceToTarget <= armDistance && !_armed)
		{
			SetArmed(true);
		}

		if (_armed)
		{
			if (distanceToTarget >= armDistance * 1.25f)
			{
				SetArmed(false);
			}
		}
	}

	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		Vector3 knockbackDir = UtilityMath.GetDirectionFromPoints(hitPosition, transform.position);
		Knockback(knockbackDir * 10f);

		return base.OnHit(hitPosition, damage, damageSource);
	}

	public void SetArmed(bool newArmed) {

		if (_armed == newArmed)
		{
			return;
		}

		_armed = newArmed;

		if (_armedRoutine != null)
		{
			StopCoroutine(_armedRoutine);
		}

		if (_armed)
		{
			_armedRoutine = StartCoroutine(ArmedRoutine());
		}

		animator.ToggleState("Armed", _armed);
	}

	public IEnumerator ArmedRoutine()
	{
		const float armedExplosionRadius = 3.7f;

		float pulseInterval = armedPulseInterval;

		for (var t = armedTimeBeforeExplosion; t > 0f; t -= pulseInterval)
		{
			ArmedPulse();

			BufferedYield delay = new BufferedYield(pulseInterval);
			while (delay.keepWaiting)
			{
				_glowParticleScaleSpring.SetValue(2f * (1f - (delay._elapsedTime / delay._startTime)) + 1f);
				yield return null;
			}

			pulseInterval *= armedPulseIntervalMult;
			pulseInterval = Mathf.Max(armedPulseIntervalMin, pulseInterval);
		}

		if (_armed == false)
		{
			yield break;
		}

		//Blast Particles
		ExplosionEffect(armedExplosionRadius);

		var explosionPoint = transform.position + new Vector3(0, HALF_HEIGHT, 0);
		DamagePack.PushRigidbodies(
			rb: _r,
			explosionPoint: explosionPoint,
			explosionForce: barrelExplosionPushForce,
			explosionRadius: armedExplosionRadius,
			explosionUpwardsModifier: barrelExplosionPushUpFactor
		);

		DealDamage(global::Player.instance.collider);

		Die(DamageSource.Explosion);
	}

	public void ArmedPulse()
	{
		ToggleAnimator("Pulse");
		armedPulseParticles.Emit(armedPulseParticles.emission.GetBurst(0).count.constantMax.CeilToInt());
		sound.Play(SFX_PULSE, volume: 0.3f, variancePitch: .7f, maxCopies: 8);
	}

	public void SetDisabled(bool isDisabled)
	{
		_disabled = isDisabled;
	}

	public override void OnSetIdle()
	{
		SetArmed(false);
		animator.ToggleState("Armed", false);

		if (_armedRoutine != null)
		{
			StopCoroutine(_armedRoutine);
		}
	}

	public override void OnSetAlerted()
	{
		_glowParticleScaleSpring.SetValue(1.4f);
	}

	public override void OnSetStunned()
	{
		rb.velocity = Vector3.zero;
	}

	public override void OnSetAttacking()
	{
	}

	public override void OnSetReloading()
	{
		Destroy();
	}

	public override void EnemyUpdate()
	{
		if (_shouldDustEffect)
		{
			EnemyBrains brains = _brains as EnemyBrains;
			FlickerWhite(brains.insideTime, .65f, .3f, 20f);
		}
	}

	public void SetGlow(bool glowOn)
	{
		glowParticle.gameObject.SetActive(glowOn);
		_glowParticleScaleSpring.SetValue(.7f);
	}

	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		if (_isTelefragging)
		{
			damageSource = DamageSource.Internal;
		}

		base.Die(damageSource);
	}

	public override void OnTelefragStart()
	{
		rb.velocity = Vector3.zero;
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.orange;
		Gizmos.DrawWireSphere(transform.position, attackRadius);

		if (_target == null)
		{
			return;
		}

		if (Application.isPlaying && _armed)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(_target.transform.position, transform.position);
#if UNITY_EDITOR
			string nums = $"{damage}/{_brains.armor.MaxHealth}";
			UnityEditor.Handles.Label(transform.position + new Vector3(0, 1f, 0), nums, EditorExtensions.defaultLabelStyle);
#endif
		}
		else
		{
			Gizmos.color = new Color(1f, 1f, 1f, 0.3f);
			Gizmos.DrawLine(_target.transform.position, transform.position);
		}
	}

	public override void DieFX()
	{
		base.DieFX();

		vfx.Create("Explosion", transform.position + new Vector3(0, 1, 0), force: true);
		vfx.Create("ImpactCollapse", transform.position + new Vector3(0, 1f, 0));
	}

	public override void DieSFX()
	{
		sound.Play("Explosion");
	}

	public void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1, 0, 0, 0.2f);
		Gizmos.DrawSphere(transform.position, explosionRadius);
	}
}
