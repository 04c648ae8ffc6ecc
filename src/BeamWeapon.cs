/*
 * Enemy weapon that aims a beam at the player over time and then deals one raycast hit.
 * StartAttack restarts TrackingRoutine. While tracking, the routine turns BeamOrigin toward the
 * player each frame and raises _dangerLevel. It then waits, calls Fire, and ends through
 * StopAttack, which resets status, AImode and _dangerLevel. status goes INACTIVE, TRACKING,
 * FIRING, then back to INACTIVE. AImode goes idle, warning, firing, then idle.
 */
using System.Runtime.CompilerServices;

using UnityEngine;



public class BeamWeapon : EnemyWeapon

{

	public const string AUDIO_TRACKING_NAME = "ENEMY_WEAPON_BEAM_CHARGE";


	public const string AUDIO_BUILDUP_NAME = "ENEMY_WEAPON_BEAM_BUILDUP";


	public Transform _beamOriginPosition;


	public float _trackingTime;


	public float _cancelTime;


	public Vector3 _playerCamTrackingOffset;


	public LayerMask _weaponLayerMask;


	public bool destroysManualBreakables;


	public string audioTrackingSFX;


	public string audioBuildupSFX;


	public BeamAnimator _beamAnimator;


	public Coroutine _trackingCoroutine;


	public Enemy _parentEnemy;


	public ClockStone.AudioObject trackingAudio;


	public ClockStone.AudioObject buildupAudio;


	public const float ENEMY_WEAPON_BEAM_OVERSHOOT = 0.4f;


	public const float ENEMY_WEAPON_BEAM_RAYCAST_PADDING = 5f;


	/// <summary>
	/// Runs from 0 to just under 1 while tracking, is 1 at the moment of firing, and is 0 again
	/// after StopAttack.
	/// </summary>
	public float _dangerLevel;

	public enum Status
	{
		INACTIVE,
		TRACKING,
		FIRING,
	}

	public eBeamAIMode AImode;

	public Status status;


	// The attack: the beam tracks the player (with the camera's tracking offset) for the tracking
	// time, holds its aim for the cancel time as a warning, then fires once along it.
	[MethodImpl(MethodImplOptions.NoInlining)]

	public override void StartAttack()
	{
		base.StartAttack();
		// Stopping a running routine first keeps two routines from turning the origin and firing
		// twice on a repeated StartAttack.
		if (_trackingCoroutine != null) StopCoroutine(_trackingCoroutine);
		_trackingCoroutine = StartCoroutine(TrackingRoutine());
	}


	[MethodImpl(MethodImplOptions.NoInlining)]

	public override void StopAttack()
	{
		base.StopAttack();
		if (_trackingCoroutine != null) StopCoroutine(_trackingCoroutine);
		// A null handle tells later calls that no routine is left to stop.
		_trackingCoroutine = null;
		status = Status.INACTIVE;
		AImode = eBeamAIMode.idle;
		_dangerLevel = 0f;
	}


	/// <summary>
	/// Falls back to the inherited weaponOrigin when no beam origin is set, so aiming and the
	/// raycast always use the same transform.
	/// </summary>
	public Transform BeamOrigin => _beamOriginPosition != null ? _beamOriginPosition : weaponOrigin;


	[MethodImpl(MethodImplOptions.NoInlining)]

	public System.Collections.IEnumerator TrackingRoutine()
	{
		status = Status.TRACKING;
		AImode = eBeamAIMode.idle;
		AudioManager.PlayAudio(string.IsNullOrEmpty(audioTrackingSFX) ? AUDIO_TRACKING_NAME : audioTrackingSFX, false);
		// t advances by Time.deltaTime, so a 2 s tracking time at 60 fps runs about 120 frames. A
		// tracking time of zero or less skips the loop, so there is no division by zero below.
		for (float t = 0f; t < _trackingTime; t += Time.deltaTime)
		{
			if (Player.instance != null) BeamOrigin.LookAt(Player.instance.transform.position + _playerCamTrackingOffset);
			// Rises linearly, for example to 0.5 after 1 s of a 2 s tracking time.
			_dangerLevel = t / _trackingTime;
			yield return null;
		}
		AImode = eBeamAIMode.warning;
		AudioManager.PlayAudio(string.IsNullOrEmpty(audioBuildupSFX) ? AUDIO_BUILDUP_NAME : audioBuildupSFX, false);
		// The origin no longer turns during the cancel time, so the beam fires along the last aim
		// it tracked.
		for (float t = 0f; t < _cancelTime; t += Time.deltaTime) yield return null;
		status = Status.FIRING;
		AImode = eBeamAIMode.firing;
		_dangerLevel = 1f;
		Fire();
		// Clearing the handle before StopAttack keeps StopAttack from calling StopCoroutine on
		// this very routine.
		_trackingCoroutine = null;
		StopAttack();
	}


	// The beam starts the raycast padding behind its origin and hits the first collider of its layers
	// along its aim: the player takes the weapon's damage, a damageable too (manual breakables when
	// the beam destroys them).
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void Fire()
	{
		Transform origin = BeamOrigin;
		// Starting the ray 5 units behind the origin lets it hit colliders that overlap or sit
		// just behind the origin. The 1000-unit range is measured from that shifted start.
		Ray ray = new Ray(origin.position - origin.forward * ENEMY_WEAPON_BEAM_RAYCAST_PADDING, origin.forward);
		// A miss, or a first hit outside the layer mask, deals no damage.
		if (!Physics.Raycast(ray, out RaycastHit hit, 1000f, _weaponLayerMask)) return;
		Damage damage = new Damage(weaponDamage, 0f, hit.point) { _fromObject = gameObject, _direction = origin.forward, _destructiveProjectile = destroysManualBreakables, _damageSource = BaseDamageable.DamageSource.Projectile };
		// A collider tagged Player, or one whose attached rigidbody is tagged Player, counts as
		// the player. A child collider of the player therefore still routes damage to the player.
		if (hit.collider.CompareTag(Tags.Player) || (hit.collider.attachedRigidbody != null && hit.collider.attachedRigidbody.CompareTag(Tags.Player)))
		{
			PlayerInput.instance.player.Damage(damage);
			return;
		}
		var damageable = Utility.GetDamageable(hit.collider);
		// The object cast makes this a reference comparison, so the weapon's Owner is never
		// damaged by its own beam.
		if (damageable != null && (object)damageable != Owner) damageable.Damage(damage);
	}


	[MethodImpl(MethodImplOptions.NoInlining)]

	public BeamWeapon()
	{
	}
}
