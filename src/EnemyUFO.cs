/*
 * Hovering UFO enemy that carries child tripwires and relays its lifecycle and state changes to
 * them. Its managed fixed update rises and drifts under recorded damage alerts and tilts with its
 * movement. Alert, attack, hit and death set the tripwires' prime and boss colours. On death it
 * disables most of its own behaviours, scatters its parts as physics debris, and destroys itself
 * once UFOLifetime has passed.
 */
using UnityEngine;

public class EnemyUFO : Enemy, IManagedFixedUpdateBehaviour
{
	[Header("UFO")]
	public Rigidbody _rigidbody;

	public Vector3 _initialOrientation;

	public float UFOMoveSpeed;

	public float UFOLifetime;

	public float lifetimeCounter;

	public EnemyTripwire[] tripwires;
	public EnemyWave waveManager;

	// The UFO bursts in the manager's explosion effect.
	public void PlayUFOExplosion()
	{
		if (EnemyManager.instance) EnemyManager.instance.SpawnParticleEffect("UFOExplosion", base.transform.position, false, this);
	}

	public override void EnemyStart()
	{
		// GetComponentsInChildren also includes this object, and each tripwire is started here
		// along with the UFO.
		tripwires = GetComponentsInChildren<EnemyTripwire>();
		foreach (EnemyTripwire enemyTripwire in tripwires)
		{
			enemyTripwire.EnemyStart();
		}
		_rigidbody = GetComponentInChildren<Rigidbody>();
		// Only the yaw is kept, and it later sets the up direction for the tilt.
		_initialOrientation = new Vector3(0f, base.transform.localEulerAngles.y, 0f);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		foreach (EnemyTripwire enemyTripwire in tripwires)
		{
			enemyTripwire.OnEnable();
		}
	}

	public override void OnDisable()
	{
		base.OnDisable();
		foreach (EnemyTripwire enemyTripwire in tripwires)
		{
			enemyTripwire.OnDisable();
		}
	}

	public void OnFixedUpdate(float fixedDeltaTime)
	{
		if (HealthState != HealthState.Dead)
		{
			UpdateUFOMove();
		}
	}

	public void UpdateUFOMove()
	{
		StatusChange alert = StatusChangeRecords.GetAlert(base.WorldObject);
		if (alert != null && HealthState != HealthState.Dead)
		{
			if (alert.damage != null)
			{
				// Damage pushes the UFO away by the alert's position vector, scaled by damage/8
				// and clamped to 1. Damage 4 pushes at half strength and 16 at full.
				float pushStrength = Mathf.Clamp01((float)alert.damage.value / 8f);
				base.transform.position -= FixedSpeedCache.Timescale * alert.damage.position * pushStrength;
			}
			else if (alert.telefrag != null)
			{
				// A telefrag alert pushes back by a quarter of its position vector, with no
				// timescale applied.
				base.transform.position -= alert.telefrag.position / 4f;
			}
		}
		StatusChange latestAlert = StatusChangeRecords.GetAlert(base.WorldObject);
		bool hasLiveAlert = latestAlert != null && HealthState != HealthState.Dead;
		bool ignoreAlert = HealthState == HealthState.Dead || !hasLiveAlert;
		Vector3 movement = Vector3.zero;
		// With no damage alert the UFO climbs 1.5 per step times the timescale.
		movement.y = 1.5f * FixedSpeedCache.Timescale;
		if (!ignoreAlert && latestAlert.damage != null)
		{
			// A damage alert replaces the climb with half the alert's position vector times
			// UFOMoveSpeed and the timescale.
			movement = MathUtil.Lerp(latestAlert.damage.position, Vector3.zero, 0.5f) * UFOMoveSpeed * FixedSpeedCache.Timescale;
		}
		// A fixed 0.6 sink that is not scaled by the timescale is always applied. With no alert at
		// timescale 1, the net rise is 0.9 per step.
		movement.y += -0.6f;
		_rigidbody.MovePosition(_rigidbody.position + movement);
		// The tilt is 800 degrees of roll per unit of x movement and 800 of pitch per unit of z
		// movement.
		Vector3 rolledUp = Quaternion.Euler(0f, 0f, movement.x * 800f) * Vector3.up;
		Vector3 pitchedUp = Quaternion.Euler(movement.z * 800f, 0f, 0f) * Vector3.up;
		// Blending 80% toward straight up keeps only a fifth of the tilt.
		Vector3 lookDirection = Vector3.Lerp(rolledUp + pitchedUp, Vector3.up, 0.8f);
		_rigidbody.rotation = Quaternion.LookRotation(lookDirection, Quaternion.Euler(_initialOrientation.x, _initialOrientation.y, _initialOrientation.z) * Vector3.up);
	}

	public override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		// Only the first renderer found is toggled, and it is shown only while an assigned wave
		// manager reports an active wave.
		GetComponentInChildren<Renderer>().enabled = waveManager != null && waveManager.IsWaveActive();
		if (HealthState == HealthState.Dead)
		{
			lifetimeCounter += deltaTime;
			// The dead UFO stays in place as debris until UFOLifetime seconds after its death.
			if (lifetimeCounter > UFOLifetime)
			{
				Destroy(base.gameObject);
			}
		}
	}

	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		bool result = base.OnHit(hitPosition, damage, damageSource);
		// After any hit the tripwires' prime colour is cleared and the boss colour turns red.
		foreach (EnemyTripwire enemyTripwire in tripwires)
		{
			enemyTripwire.primeColor = Color.clear;
			enemyTripwire.bossColor = Color.red;
		}
		FMODAudioManager.PlayOneShotAt(VOEvents.ENEMY_UFO_DAMAGED, base.transform.position);
		return result;
	}

	public override void OnSetIdle()
	{
		base.OnSetIdle();
	}

	public override void OnSetAlerted()
	{
		base.OnSetAlerted();
		foreach (EnemyTripwire enemyTripwire in tripwires)
		{
			enemyTripwire.primeColor = Color.red;
			enemyTripwire.bossColor = Color.clear;
		}
	}

	public override void OnSetStunned()
	{
		base.OnSetStunned();
	}

	public override void OnSetAttacking()
	{
		base.OnSetAttacking();
		foreach (EnemyTripwire enemyTripwire in tripwires)
		{
			enemyTripwire.primeColor = Color.red;
			enemyTripwire.bossColor = Color.red;
		}
	}

	public override void OnSetReloading()
	{
		base.OnSetReloading();
	}

	public override void EnemyUpdate()
	{
		base.EnemyUpdate();
	}

	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		_isDead = true;
		GetComponent<EnemyDetector>().enabled = false;
		MonoBehaviour[] components = GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour monoBehaviour in components)
		{
			// The type match is exact, so WorldObject, EnemyUFO and EnemyUFOOLD stay enabled while
			// every other behaviour on this object is switched off, subclasses included.
			if (!(monoBehaviour.GetType() == typeof(WorldObject)) && monoBehaviour.GetType() != typeof(EnemyUFO) && monoBehaviour.GetType() != typeof(EnemyUFOOLD))
			{
				monoBehaviour.enabled = false;
			}
		}
		DieFX();
		DieSFX();
		// A telefrag death leaves the tripwire colours as they are. Every other death greys them.
		if (damageSource != DamageSource.TelefragWeapon)
		{
			foreach (EnemyTripwire enemyTripwire in tripwires)
			{
				enemyTripwire.primeColor = Color.gray;
				enemyTripwire.bossColor = Color.gray;
			}
		}
	}

	public override void OnTelefragStart()
	{
		base.OnTelefragStart();
		// Telefrag kills the UFO at once with the telefrag source, so the tripwires keep their
		// colours.
		Die(DamageSource.TelefragWeapon);
	}

	public void OnDrawGizmos()
	{
	}

	public override void DieFX()
	{
		PlayUFOExplosion();
		base.DieFX();
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers)
		{
			// Renderers tagged "Ignore" are skipped. Every other renderer becomes a loose physics
			// piece.
			if (!(renderer.tag != "Ignore"))
			{
				continue;
			}
			Rigidbody rigidbody = renderer.gameObject.GetComponent<Rigidbody>();
			if (rigidbody == null)
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			// Each piece gets a random impulse of -10 to 10 along forward and 1 to 10 upward, plus
			// a random spin of up to 10 on each axis.
			rigidbody.AddForce(base.transform.forward * UnityEngine.Random.Range(-10f, 10f), ForceMode.Impulse);
			rigidbody.AddForce(base.transform.up * UnityEngine.Random.Range(1f, 10f), ForceMode.Impulse);
			rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * 10f, ForceMode.Impulse);
			// If the existing collider is not a MeshCollider, or there is none, a MeshCollider is
			// added.
			MeshCollider meshCollider = renderer.gameObject.GetComponent<Collider>() as MeshCollider;
			if (meshCollider == null)
			{
				meshCollider = renderer.gameObject.AddComponent<MeshCollider>();
			}
			// Unity only supports mesh colliders on moving rigidbodies when they are convex.
			meshCollider.convex = true;
		}
	}

	public override void DieSFX()
	{
		base.DieSFX();
	}

	public void OnDrawGizmosSelected()
	{
	}
}
