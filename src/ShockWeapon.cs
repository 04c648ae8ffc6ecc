/*
 * Drives an enemy's area shock attack. StartAttack restarts a single coroutine that plays the
 * charge sound, fades each petal's glow in, waits out attackLength, calls Shock, fades the glow
 * out and then calls StopAttack. Shock tests the player by flat distance, height and a
 * line-of-sight linecast before damaging and pushing them. It also damages each distinct
 * damageable found by a sphere overlap. Each petal keeps its own MaterialPropertyBlock, whose
 * shader IDs Initialize must set before any glow or attack amount is written, and each glow
 * coroutine is registered with BaseEnemy as it is replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;
using UnityEngine.Rendering;

public class ShockWeapon : EnemyWeapon
{
	public const string SFX_CHARGE = "ENEMY_SHOCKER_CHARGE";

	public const string SFX_FIRE = "ENEMY_SHOCKER_FIRE";

	public const string SFX_ALERT = "ENEMY_SHOCKER_ALERT";

	public float shockDistance;

	public AnimationCurve shockDistanceCurve;

	public float shockPlayerForce;

	public float shockPlayerUpForce;

	public AudioObject _chargeLoop;

	public float shockHeightDifference;

	public float shockDistanceToIgnoreHeightDifference;

	public Vector2 dialFadeDist;

	public LayerMask dialPlayerRaycastLayer;

	public SpringFloat _shockAreaAttackSpring;

	public float dieDelay;

	public EnemyShocker _enemyShocker;

	public bool _shockHurtsDamageables;

	public bool _shockHurtsPlayer;

	public LayerMask shockLineOfSightMask;

	public Transform _shockOrigin;

	public static int NUM_SIDES = 8;

	public ShockerWeaponPetal[] shockerPetals;

	public Vector3[] directions;

	public bool m_disarmed;

	public const float HALF_HEIGHT = 0.75f;

	public Collider[] _colliderHits;

	public Coroutine _shockRoutine;

	// The attack, unless disarmed: the petals glow while the shock charges over the attack length,
	// then the shock goes off and the petals dim.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void StartAttack()
	{
		if (m_disarmed)
		{
			return;
		}
		base.StartAttack();
		// Only one shock routine runs at a time: calling StartAttack again restarts the charge
		// from zero instead of stacking a second shock.
		if (_shockRoutine != null)
		{
			StopCoroutine(_shockRoutine);
		}
		_shockRoutine = StartCoroutine(ShockRoutine());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void StopAttack()
	{
		base.StopAttack();
		if (_shockRoutine != null)
		{
			StopCoroutine(_shockRoutine);
		}
		// Nulled so the next StartAttack finds no routine to stop.
		_shockRoutine = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator ShockRoutine()
	{
		VolumeBurstChecker.PlaySFXAtPoint(SFX_CHARGE, transform.position, 1f);
		// Initialize runs on every attack, so each petal has a fresh property block and shader IDs
		// before SetGlow writes to them. Assigning GlowCoroutine moves BaseEnemy's registration to
		// the new coroutine.
		foreach (ShockerWeaponPetal petal in shockerPetals)
		{
			petal.Initialize();
			petal.GlowCoroutine = StartCoroutine(petal.SetGlow(true));
		}
		// Counts frame time up to attackLength. For example, attackLength 1.5 at 60 fps fires the
		// shock after about 90 frames. With attackLength zero or less the loop body never runs and
		// the shock fires without yielding.
		for (float t = 0f; t < attackLength; t += Time.deltaTime)
		{
			yield return null;
		}
		Shock();
		foreach (ShockerWeaponPetal petal in shockerPetals)
		{
			petal.GlowCoroutine = StartCoroutine(petal.SetGlow(false));
		}
		// Nulled before StopAttack, so StopAttack does not call StopCoroutine on this same routine
		// while it is finishing.
		_shockRoutine = null;
		StopAttack();
	}

	// The shock reaches the shock distance around its origin: the player within it (and within the
	// height difference, unless close enough to ignore it), with nothing of the line-of-sight mask
	// between, takes the weapon's damage and is thrown away and up; damageables within it are hurt
	// when the shock hurts damageables.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Shock()
	{
		// The shock is centred on _shockOrigin when it is assigned, otherwise on this object's
		// position.
		Vector3 origin = (_shockOrigin != null ? _shockOrigin : transform).position;
		VolumeBurstChecker.PlaySFXAtPoint(SFX_FIRE, origin, 1f);
		if (_shockHurtsPlayer && Player.instance != null)
		{
			Vector3 toPlayer = Player.instance.transform.position - origin;
			Vector3 flat = new Vector3(toPlayer.x, 0f, toPlayer.z);
			// Height is ignored when the player is close on the flat. With shockHeightDifference 2
			// and shockDistanceToIgnoreHeightDifference 1, a player 3 above and 0.5 away on the
			// flat still counts, while a player 3 above and 4 away does not.
			bool withinHeight = Mathf.Abs(toPlayer.y) <= shockHeightDifference || flat.magnitude <= shockDistanceToIgnoreHeightDifference;
			// Range uses the flat XZ distance, not the 3D distance. Any collider on
			// shockLineOfSightMask between the origin and the player's pivot blocks the hit.
			if (flat.magnitude <= shockDistance && withinHeight && !Physics.Linecast(origin, Player.instance.transform.position, out RaycastHit blocker, shockLineOfSightMask))
			{
				PlayerInput.instance.player.Damage(new Damage(weaponDamage, shockPlayerForce, origin) { _fromObject = gameObject, _damageSource = BaseDamageable.DamageSource.Damageable });
				// The push is the flat direction away from the origin times shockPlayerForce, plus
				// a fixed upward part. When the player stands exactly above the origin, the flat
				// part normalises to zero and only the upward push remains.
				PlayerInput.instance.player.Pushback(flat.normalized * shockPlayerForce + Vector3.up * shockPlayerUpForce, false);
			}
		}
		if (_shockHurtsDamageables)
		{
			// This overlap uses the full 3D radius, with no layer mask and no height rule, unlike
			// the player test. The result is stored in _colliderHits.
			_colliderHits = Physics.OverlapSphere(origin, shockDistance);
			// A damageable with several colliders is returned once per collider, so the set limits
			// it to one hit per shock. Owner is skipped, so the shocker does not damage itself.
			var hurt = new HashSet<object>();
			foreach (Collider hit in _colliderHits)
			{
				var damageable = Utility.GetDamageable(hit);
				if (damageable != null && (object)damageable != Owner && hurt.Add(damageable))
				{
					// Damageables take the weapon damage with zero force.
					damageable.Damage(new Damage(weaponDamage, 0f, origin) { _fromObject = gameObject, _damageSource = BaseDamageable.DamageSource.Damageable });
				}
			}
		}
	}

	[Serializable]
	public class ShockerWeaponPetal
	{
		public Renderer petalRenderer;

		public MaterialPropertyBlock _propertyBlock;

		public int glowID;

		public int attackID;

		public float GLOW_DURATION;

		public bool _isGlowing;

		public Coroutine _glowCoroutine;

		public bool IsGlowing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._isGlowing;
			}
		}

		public Coroutine GlowCoroutine
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._glowCoroutine;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The setter only moves BaseEnemy's registration from the old coroutine to the new
				// one. It does not stop the old coroutine.
				BaseEnemy.RemoveCoroutine(this._glowCoroutine);
				this._glowCoroutine = value;
				BaseEnemy.AddCoroutine(this._glowCoroutine);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize()
		{
			// Must run before SetGlowAmount or SetAttackAmount, which write into this block using
			// these IDs.
			this._propertyBlock = new MaterialPropertyBlock();
			this.glowID = Shader.PropertyToID("_Glow_Amount");
			this.attackID = Shader.PropertyToID("_Attack_Amount");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGlowAmount(float glowAmount)
		{
			this._propertyBlock.SetFloat(this.glowID, glowAmount);
			// Each setter pushes the whole block, so a glow or attack value written earlier is
			// kept alongside the new one.
			this.petalRenderer.SetPropertyBlock(this._propertyBlock);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAttackAmount(float attackAmount)
		{
			this._propertyBlock.SetFloat(this.attackID, attackAmount);
			this.petalRenderer.SetPropertyBlock(this._propertyBlock);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerator SetGlow(bool glowOn)
		{
			// Fades linearly from the opposite end: on goes from 0 to 1, off goes from 1 to 0.
			// With GLOW_DURATION 0.5 and ptime 0.2, progress is 0.4, so the glow is 0.4 when
			// turning on and 0.6 when turning off.
			float glowAmount = (glowOn ? 1f : 0f);
			float startAmount = 1f - glowAmount;
			float progress;
			for (float ptime = 0f; ptime < this.GLOW_DURATION; ptime += TimeManager.DeltaTime)
			{
				progress = ptime / this.GLOW_DURATION;
				this.SetGlowAmount(Mathf.Lerp(startAmount, glowAmount, progress));
				yield return null;
			}
			// The last loop frame stops short of progress 1, so the exact target is set
			// afterwards. With GLOW_DURATION zero or less, this is the only write.
			this.SetGlowAmount(glowAmount);
			yield break;
		}
	}
}
