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
				BaseEnemy.RemoveCoroutine(this._glowCoroutine);
				this._glowCoroutine = value;
				BaseEnemy.AddCoroutine(this._glowCoroutine);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize()
		{
			this._propertyBlock = new MaterialPropertyBlock();
			this.glowID = Shader.PropertyToID("_Glow_Amount");
			this.attackID = Shader.PropertyToID("_Attack_Amount");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGlowAmount(float glowAmount)
		{
			this._propertyBlock.SetFloat(this.glowID, glowAmount);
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
			float glowAmount = (glowOn ? 1f : 0f);
			float startAmount = 1f - glowAmount;
			float progress;
			for (float ptime = 0f; ptime < this.GLOW_DURATION; ptime += TimeManager.DeltaTime)
			{
				progress = ptime / this.GLOW_DURATION;
				this.SetGlowAmount(Mathf.Lerp(startAmount, glowAmount, progress));
				yield return null;
			}
			this.SetGlowAmount(glowAmount);
			yield break;
		}
	}
}
