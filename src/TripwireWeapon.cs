/*
 * Runs a tripwire enemy's beam. Each frame it grounds the beam's attach point, then sizes the line
 * renderer toward the current beam target, or to a resting 300 length when there is none. It then
 * picks targets from two sources: the trigger proxy (non-player target points) and a raycast from
 * the last camera position to the weapon origin (the player). OnTripped raises _isTripped, which
 * TripRoutine consumes while it extends the beam over TRIP_DELAY, drives HUD effects, stuns the
 * player and finally hacks, damages or kills the target. The target, hit point, damageable flag
 * and beam length are shared fields, so the order of steps in WeaponUpdate matters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public partial class TripwireWeapon : EnemyWeapon
{
	/// <summary>
	/// Position 0 is the beam start and position 1 the beam end. After setup, only position 1 is
	/// moved.
	/// </summary>
	public LineRenderer _line;

	public bool _isTripped;

	public bool _isTrippedByPlayer;

	/// <summary>
	/// UpdateBeam uses _tripwireLayerMask before _hasTripped is set and _tripwireLayerMaskNoPlayer
	/// after.
	/// </summary>
	public LayerMask _tripwireLayerMask;

	public LayerMask _tripwireLayerMaskNoPlayer;

	public const float RAYCAST_MAX_DIST = 300f;

	public const float RAYCAST_RADIUS = 0.65f;

	/// <summary>
	/// Length in seconds of the beam extension in TripRoutine.
	/// </summary>
	public const float TRIP_DELAY = 0.25f;

	public const string SFX_TRIP = "ENEMY_WEAPON_TRIPWIRE_FIRE";

	public EnemyTripwire _tripwireEnemy;

	public TripwireBeam _tripwireBeam;

	public TripwireBeamTriggerProxy _tripwireBeamTrigger;

	public const float EXPLOSION_SCALE = 3f;

	public Color cameraFlashColor;

	public Transform originAttachPoint;

	public int weaponDamageBossTripwire;

	public GameObject _beamTarget;

	public BaseDamageable _beamTargetDamageable;

	public Vector3 _beamTargetHitPoint;

	/// <summary>
	/// Set when the current target was hit by the trigger, the player raycast or a dynamic-obstacle
	/// cast. WeaponUpdate clears it when the damageable is a dead FSMEnemy.
	/// </summary>
	public bool _hasBeamTargetDamageable;

	/// <summary>
	/// Camera position saved by the previous WeaponUpdate. The raycast from it to the weapon origin
	/// is how the player becomes the beam target.
	/// </summary>
	public Vector3 _playersLastPosition;

	public bool _isDynamicObstacle;

	/// <summary>
	/// Distance from the weapon origin to the drawn beam end. A value of 300 means nothing
	/// shortened it.
	/// </summary>
	public float _currentBeamLength;

	public Coroutine _tripRoutine;

	public bool _hasTripped;

	public bool IsDynamic
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._isDynamicObstacle;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this._isDynamicObstacle = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void WeaponStart()
	{
		// Both line points start at the weapon origin, so the beam has zero length until
		// UpdateBeam runs. Only the proxy's enter event is subscribed.
		this._line = base.GetComponent<LineRenderer>();
		this._line.SetPosition(0, this.weaponOrigin.Position());
		this._line.SetPosition(1, this.weaponOrigin.Position());
		this._tripwireBeamTrigger.OnTriggerEntered += this.OnBeamTriggerEntered;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnEnable()
	{
		base.OnEnable();
		this._hasTripped = false;
		this._isTripped = false;
		this._beamTarget = null;
		this._beamTargetDamageable = null;
		this._beamTargetHitPoint = Vector3.zero;
		this._hasBeamTargetDamageable = false;
		// Starting from the current camera position means the first player raycast begins where
		// the camera is now.
		this._playersLastPosition = CameraManager.Position;
		this._line.SetPosition(0, this.weaponOrigin.Position());
		this._line.SetPosition(1, this.weaponOrigin.Position());
		this.UpdateAttachPoint();
		// Both points were just set to the same position, so the beam length starts at 0.
		this._currentBeamLength = this._line.GetPosition(0).Distance(this._line.GetPosition(1));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnDisable()
	{
		base.OnDisable();
		// Stops a running trip and clears the trip flags.
		this.CancelTripRoutine();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		this.CancelTripRoutine();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnBeamTriggerEntered(Collider other)
	{
		// The target point may sit on the collider itself or on a parent.
		TargetPoint targetPoint = other.GetComponent<TargetPoint>();
		if (targetPoint == null)
		{
			targetPoint = other.GetComponentInParent<TargetPoint>();
		}
		// The player's own target point is ignored here. WeaponUpdate's raycast picks the player
		// up instead.
		if ((bool)targetPoint && (!(BaseDamageable.Player != null) || !(targetPoint == BaseDamageable.Player.TargetPoint)))
		{
			BaseDamageable damageable = other.GetComponentInParent<BaseDamageable>();
			// Skips the owner, the collider already held as the tripped damageable target, and any
			// entry while _damageSpring.Spring is not above 0. Setting Spring to -2 then blocks
			// further entries until it rises above 0 again.
			if ((object)damageable != base.Owner && !(this._isTripped && this._hasBeamTargetDamageable && this._beamTarget == other.gameObject) && this._damageSpring.Spring > 0f)
			{
				this._beamTarget = other.gameObject;
				this._beamTargetDamageable = damageable;
				// The hit point is the collider's bounds centre, not the exact contact point.
				this._beamTargetHitPoint = other.bounds.center;
				this._hasBeamTargetDamageable = true;
				this._damageSpring.Spring = -2f;
				this.DoTripwireBeamHit();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void WeaponUpdate()
	{
		// The origin is grounded first, the beam is sized from the current target, and only then
		// is the target checked or replaced. The camera position is saved last for the next frame.
		this.UpdateAttachPoint();
		this.UpdateBeam();
		// A dead enemy stops counting as a damageable target, which lets the block below retest
		// whether it should stay as the beam target.
		if ((bool)this._beamTargetDamageable && this._beamTargetDamageable is FSMEnemy enemy && enemy.IsDead)
		{
			this._hasBeamTargetDamageable = false;
		}
		if (this._beamTarget != null && !this._hasBeamTargetDamageable)
		{
			Vector3 toOrigin = this.weaponOrigin.Position() - this._beamTarget.transform.position;
			TargetPoint targetPoint = this._beamTarget.GetComponent<TargetPoint>();
			// For targets not marked static (neither on the object nor its parent), an attached
			// NoirSuspiciousness whose state is not 0 drops the target.
			if ((!targetPoint || !targetPoint.IsStatic) && (this._beamTarget.transform.parent == null || !this._beamTarget.transform.parent.TryGetComponent<TargetPoint>(out targetPoint) || !targetPoint.IsStatic))
			{
				NoirSuspiciousness suspiciousness = this._beamTarget.GetComponent<NoirSuspiciousness>();
				if (!suspiciousness)
				{
					suspiciousness = this._beamTarget.GetComponentInParent<NoirSuspiciousness>();
				}
				if ((bool)suspiciousness && suspiciousness.SuspiciousState != 0)
				{
					this._beamTarget = null;
				}
			}
			if (this._beamTarget != null)
			{
				// The ray starts 0.125 from the weapon origin toward the target and points along
				// toOrigin. Only the target's own collider is tested, within 1 unit. A miss or a
				// missing collider drops the target; a hit can only shorten the beam.
				Ray ray = new Ray(this.weaponOrigin.Position() - toOrigin.normalized * 0.125f, toOrigin);
				Collider targetCollider = this._beamTarget.GetComponent<Collider>();
				if (!(targetCollider != null))
				{
					this._beamTarget = null;
				}
				else if (!targetCollider.Raycast(ray, out var hitInfo, 1f))
				{
					this._beamTarget = null;
				}
				else if (this._currentBeamLength > hitInfo.distance)
				{
					this._currentBeamLength = hitInfo.distance;
				}
			}
		}
		// With no trip pending and no target, this casts from the last camera position to the
		// weapon origin on all layers. The first hit that is the player's target point becomes the
		// beam target.
		if (!this._isTripped && this._beamTarget == null)
		{
			RaycastHit[] hits = Physics.RaycastAll(this._playersLastPosition, this.weaponOrigin.Position() - this._playersLastPosition, this._playersLastPosition.Distance(this.weaponOrigin.Position()));
			for (int i = 0; i < hits.Length; i++)
			{
				RaycastHit hit = hits[i];
				TargetPoint hitTargetPoint = hit.collider.GetComponent<TargetPoint>();
				if (hitTargetPoint != null && hitTargetPoint == BaseDamageable.Player.TargetPoint)
				{
					this._hasBeamTargetDamageable = true;
					this._beamTarget = hit.collider.gameObject;
					this._beamTargetDamageable = hit.collider.GetComponentInParent<BaseDamageable>();
					this._beamTargetHitPoint = hit.point;
					break;
				}
			}
		}
		this._playersLastPosition = CameraManager.Position;
		// Teleport handling runs only while the player cannot die.
		if (!GameInfo.CanPlayerDie)
		{
			this.CheckForTeleportIntersection();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CheckForTeleportIntersection()
	{
		// Applies only when the player is the damageable target, infinite health is on, no rewind
		// is active, and either no trip routine is stored or the trip has completed. The beam end
		// is redrawn, the player's velocity and momentum fields are zeroed, and the player is
		// teleported.
		if (this._beamTarget != null && this._hasBeamTargetDamageable && DebugSettings.infinitePlayerHealth && (this._tripRoutine == null || this._hasTripped) && this._beamTargetDamageable == BaseDamageable.Player && !Debugging.isInRewind)
		{
			this._line.SetPosition(1, this.weaponOrigin.Position() + (this._beamTargetHitPoint - this.weaponOrigin.Position()).normalized * this._currentBeamLength);
			PlayerController player = PlayerController.Player;
			player.Velocity.Set(0f, 0f, 0f);
			player.GroundVelocity.Set(0f, 0f, 0f);
			player.m_velocity.Set(0f, 0f, 0f);
			player.m_groundVelocity.Set(0f, 0f, 0f);
			player.m_currentHorizontalMomentum.Set(0f, 0f, 0f);
			Animate.PlayParticles(player.m_checkpointTeleportFX);
			// The offset runs from the hit point toward the player, with length 1 plus the
			// player's extents, and is added to the weapon origin rather than to the hit point.
			// Extents of 1.8 put the player 2.8 from the origin.
			Vector3 pushOut = (BaseDamageable.Player.Position - this._beamTargetHitPoint).normalized * (1f + BaseDamageable.Player.TargetPoint.Extents);
			BaseDamageable.Player.Teleport(this.weaponOrigin.Position() + pushOut, Quaternion.identity, clearTargetList: false, silent: true);
			player.AnimCont.Land();
			player.AnimCont.LandingDampener = 0.1f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateBeam()
	{
		this.UpdateBeam(overrideHasTripped: false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateBeam(bool overrideHasTripped)
	{
		if (this._beamTarget != null)
		{
			Vector3 toOrigin = this.weaponOrigin.Position() - this._beamTarget.transform.position;
			Ray ray = new Ray(this.weaponOrigin.Position() - toOrigin.normalized * 0.125f, toOrigin);
			// Mask choice: enemies only, after a completed trip on a damageable target. Otherwise
			// the pre-trip or no-player tripwire mask is used, with solid enemies removed during
			// rewind.
			LayerMask layerMask = -1;
			if (this._hasTripped && this._hasBeamTargetDamageable)
			{
				layerMask = LayerMasks.ENEMY;
			}
			else
			{
				layerMask = ((!this._hasTripped) ? (int)this._tripwireLayerMask : (int)this._tripwireLayerMaskNoPlayer);
				if (Debugging.isInRewind)
				{
					layerMask &= ~(int)LayerMasks.ENEMIES_SOLID;
				}
			}
			Physics.Raycast(ray, out var hitInfo, RAYCAST_MAX_DIST, layerMask);
			// No hit, a hit on the target itself, or a zero-distance hit (a ray starting inside a
			// collider) all give the full 300 length. A hit on any other collider sets the beam
			// length to its distance.
			if (hitInfo.collider == null || this._beamTarget.transform == hitInfo.collider.transform || Mathf.Approximately(hitInfo.distance, 0f))
			{
				this._currentBeamLength = RAYCAST_MAX_DIST;
			}
			else
			{
				this._currentBeamLength = hitInfo.distance;
			}
			// Dynamic obstacles run extra casts that can shorten the beam to the target or the
			// player and mark the player's hit as a damageable target.
			if (this._isDynamicObstacle)
			{
				// Finds where the line from behind the attach point toward the target meets
				// tripwire geometry, then casts from the attach point toward that spot with the
				// current mask. If that cast hits the target itself, the beam ends there.
				if (layerMask != this._tripwireLayerMask && (bool)this._beamTarget && !Debugging.RewindInEffect)
				{
					Vector3 direction = this._beamTarget.transform.position - this.originAttachPoint.position;
					ray = new Ray(this.originAttachPoint.position - direction, direction);
					Physics.Raycast(ray, out var edgeHit, float.PositiveInfinity, this._tripwireLayerMask);
					if (edgeHit.collider != null)
					{
						Physics.Raycast(new Ray(this.originAttachPoint.position, edgeHit.point - this.originAttachPoint.position), out hitInfo, this._currentBeamLength, layerMask);
						if ((bool)hitInfo.collider && this._beamTarget.transform == hitInfo.collider.transform)
						{
							this._currentBeamLength = hitInfo.distance;
						}
					}
				}
				Vector3 toAttachPoint = this.originAttachPoint.position - this._playersLastPosition;
				Ray playerRay = new Ray(this._playersLastPosition, toAttachPoint);
				if (layerMask != this._tripwireLayerMask)
				{
					Physics.Raycast(playerRay, out var playerPathHit, RAYCAST_MAX_DIST, this._tripwireLayerMask);
					if (playerPathHit.collider != null)
					{
						Physics.Raycast(new Ray(this.originAttachPoint.position, playerPathHit.point - this.originAttachPoint.position), out hitInfo, this._currentBeamLength, layerMask);
						if ((bool)hitInfo.collider && BaseDamageable.Player.TargetPoint == hitInfo.collider.GetComponent<TargetPoint>())
						{
							this._currentBeamLength = hitInfo.distance;
							this._hasBeamTargetDamageable = true;
						}
					}
				}
				else if (layerMask == this._tripwireLayerMask)
				{
					Physics.Raycast(playerRay, out var playerHit, RAYCAST_MAX_DIST, layerMask);
					if ((bool)playerHit.collider && BaseDamageable.Player.TargetPoint == playerHit.collider.GetComponent<TargetPoint>())
					{
						this._currentBeamLength = playerHit.distance;
						this._hasBeamTargetDamageable = true;
					}
				}
			}
			// The end is placed toward the stored hit point, not the target's current position.
			// With the origin at 0, the hit point at (0,0,10) and length 4, the end lands at
			// (0,0,4).
			this._line.SetPosition(1, this.weaponOrigin.Position() + (this._beamTargetHitPoint - this.weaponOrigin.Position()).normalized * this._currentBeamLength);
		}
		else if (!this._hasBeamTargetDamageable)
		{
			// With no target, the beam rests 300 along the origin's local -X and the target fields
			// are cleared. If the damageable flag is still set while the target is null, the line
			// is left where it was.
			this._line.SetPosition(1, this.weaponOrigin.Position() + -this.weaponOrigin.transform.right * 300f);
			this._beamTarget = null;
			this._beamTargetDamageable = null;
			this._beamTargetHitPoint = Vector3.zero;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnTripped(bool trippedByPlayer)
	{
		// Ignored once the trip has completed. Otherwise it only sets the flags that TripRoutine
		// reads.
		if (!this._hasTripped)
		{
			this._isTripped = true;
			this._isTrippedByPlayer = trippedByPlayer;
		}
	}

	public bool IsRunningTripRoutine
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._tripRoutine != null;
		}
	}

	public bool HasTripped
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._hasTripped;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator TripRoutine(bool trippedByPlayer)
	{
		// A routine started without a pending trip ends at once. Otherwise the flags are cleared
		// at the start of the routine.
		if (!this._isTripped)
		{
			yield break;
		}
		this._isTripped = false;
		this._isTrippedByPlayer = false;
		base.AddedModifiers.EnableSlowmoCancel.SetFlag(flag: false, this);
		float nTime = 0f;
		// Needs _beamTarget to be set. endPoint starts as the origin minus the hit point, and the
		// line end is later moved from the attach point toward endPoint.
		Vector3 trippedPosition = this.weaponOrigin.Position() - this._beamTarget.transform.position;
		Vector3 endPoint = this.weaponOrigin.Position() - this._beamTargetHitPoint;
		if (this._hasBeamTargetDamageable)
		{
			Vector3 beamDirection = endPoint - this.weaponOrigin.Position();
			Ray ray = new Ray(this.weaponOrigin.Position(), beamDirection);
			LayerMask layerMask = this._tripwireLayerMask;
			Physics.Raycast(ray, out var hitInfo, this._currentBeamLength, layerMask);
			// If tripwire geometry other than the target is hit within the beam length, and not at
			// zero distance, endPoint is rebuilt from the line start and that hit.
			if (hitInfo.transform != null && this._beamTarget.transform != hitInfo.collider.transform && !Mathf.Approximately(hitInfo.distance, 0f))
			{
				endPoint = this._line.GetPosition(0) - hitInfo.point;
			}
		}
		while (nTime < TRIP_DELAY)
		{
			nTime += TimeManager.DeltaTime;
			// Progress is eased over TRIP_DELAY and then clamped to 0..1.
			float normalizedBeamProgress = Animate.EaseInExpo(0f, 1f, nTime / TRIP_DELAY);
			normalizedBeamProgress = Mathf.Clamp01(normalizedBeamProgress);
			Vector3 playerCenter = Vector3.zero;
			playerCenter = ((BaseDamageable.Player == null) ? Vector3.zero : BaseDamageable.Player.TargetPoint.Center);
			// Flat directions from the player's centre and from the hit point to the weapon
			// origin. Invalid positions fall back to up.
			Vector3 toPlayer = ((!this.weaponOrigin.Position().WithY(0f).IsValid() || !playerCenter.WithY(0f).IsValid()) ? Vector3.up : (this.weaponOrigin.Position() - playerCenter).WithY(0f).normalized);
			Vector3 toHitPoint = ((!this.weaponOrigin.Position().WithY(0f).IsValid() || !this._beamTargetHitPoint.WithY(0f).IsValid()) ? Vector3.up : (this.weaponOrigin.Position() - this._beamTargetHitPoint).WithY(0f).normalized);
			Debug.DrawRay(this.weaponOrigin.Position(), toPlayer, Color.green);
			Debug.DrawRay(this.weaponOrigin.Position(), toHitPoint, Color.blue);
			Vector3 playerSide = Vector3.up;
			Vector3 hitSide = Vector3.up;
			if (toHitPoint != Vector3.zero && toHitPoint.WithY(0f) != Vector3.zero)
			{
				Vector3 flatToHitPoint = toHitPoint.WithY(0f).normalized;
				// Rotating -90° about up gives a horizontal side vector perpendicular to the flat
				// direction.
				hitSide = Quaternion.AngleAxis(-90f, Vector3.up) * flatToHitPoint;
			}
			if (toPlayer != Vector3.zero)
			{
				Vector3 flatToPlayer = toPlayer.WithY(0f).normalized;
				playerSide = Quaternion.AngleAxis(-90f, Vector3.up) * flatToPlayer;
			}
			Vector3 effectSideA = playerSide;
			Vector3 effectSideB = hitSide;
			// If the hit side is further from the player direction than the player side is, both
			// side vectors are flipped. The two vectors orient the HUD effect.
			if (Mathf.Acos(Vector3.Dot(hitSide, toPlayer.WithY(0f).normalized)) > Mathf.Acos(Vector3.Dot(playerSide, toPlayer.WithY(0f).normalized)))
			{
				effectSideB = -hitSide;
				effectSideA = -playerSide;
			}
			Debug.DrawRay(this.weaponOrigin.Position(), effectSideA, Color.yellow);
			Debug.DrawRay(this.weaponOrigin.Position(), effectSideB, Color.magenta);
			Debug.DrawRay(this.originAttachPoint.Position(), trippedPosition, Color.black, 0.25f);
			// The line end moves from the attach point toward endPoint by the eased progress. A
			// NaN result is replaced by the attach point offset 0.5 in X and Z.
			this._line.SetPosition(1, (this.originAttachPoint.Position() + (endPoint - this.originAttachPoint.Position()) * normalizedBeamProgress).WithNaNsRemovedAbsolute(this.originAttachPoint.Position() + new Vector3(0.5f, 0f, 0.5f)));
			// Non-player damageable targets: cameras lose detection, the HUD effect is updated
			// every frame, and at full progress the target is acted on by type.
			if (this._hasBeamTargetDamageable && this._beamTargetDamageable != null && (object)this._beamTargetDamageable != BaseDamageable.Player)
			{
				TargetPoint targetPoint = this._beamTarget.GetComponent<TargetPoint>();
				if (this._beamTargetDamageable is DunCamera dunCamera)
				{
					dunCamera.EnableDisableDetection(enable: false);
				}
				if (this._beamTargetDamageable != base.Owner && !(this._beamTargetDamageable is FileCabinet))
				{
					if ((bool)targetPoint && targetPoint.IsStatic)
					{
						base.SpawnHUDEffect(this._hudEffectClone._transformEffect, ref nTime, effectSideA, effectSideB, new Vector3(0.5f, 0.25f, 0.5f) * 3f);
					}
					else
					{
						base.SpawnHUDEffect(this._hudEffectClone._transformEffect, ref nTime, effectSideA, effectSideB, new Vector3(0.5f, 0.25f, 0.5f) * 3f);
					}
				}
				else
				{
					base.SpawnHUDEffect(this._hudEffectClone._transformEffect, ref nTime, effectSideA, effectSideB, new Vector3(0.5f, 0.25f, 0.5f) * 3f);
				}
				// Requires progress exactly 1, which the clamp gives once the ease reaches or
				// passes 1.
				if (normalizedBeamProgress == 1f)
				{
					MapDevice mapDevice = this._beamTarget.GetComponent<MapDevice>();
					// Map terminals, map pickups and objects with a MapDevice are hacked. Trigger
					// moment actions and the two classes matched by name take 1 damage from the
					// owner. Anything else has Die called.
					if (this._beamTargetDamageable is MapTerminal)
					{
						(this._beamTargetDamageable as MapTerminal).Hack();
					}
					else if (this._beamTargetDamageable is MapPickup)
					{
						(this._beamTargetDamageable as MapPickup).Hack();
					}
					else if ((bool)mapDevice)
					{
						mapDevice.Hack();
					}
					else if (this._beamTargetDamageable is TriggerMomentAction)
					{
						this._beamTargetDamageable.ReceiveDamage(base.Owner.gameObject, 1, normalizedBeamProgress * 100f, this.weaponOrigin.Position(), this.weaponOrigin.Forward());
					}
					else if (this._beamTargetDamageable.GetType().Name == "QuestItem_RitTablesComponent")
					{
						this._beamTargetDamageable.ReceiveDamage(base.Owner.gameObject, 1, normalizedBeamProgress * 100f, this.weaponOrigin.Position(), this.weaponOrigin.Forward());
					}
					else if (this._beamTargetDamageable.GetType().Name == "FileCabinet")
					{
						this._beamTargetDamageable.ReceiveDamage(base.Owner.gameObject, 1, normalizedBeamProgress * 100f, this.weaponOrigin.Position(), this.weaponOrigin.Forward());
					}
					else
					{
						this._beamTargetDamageable.Die();
					}
					// Scaling the direction to the origin by -1.2 places the impact effect 1.2
					// beyond the hit point, on the far side from the weapon.
					Vector3 hitPoint = this._beamTargetHitPoint + (this.weaponOrigin.Position() - this._beamTargetHitPoint).WithNaN(1, 0f).normalized * -1.2f;
					this._hudEffectClone.Spawn(hitPoint);
				}
			}
			else
			{
				Vector3 forcedShaderPosition = Vector3.zero;
				if (BaseDamageable.Player != null)
				{
					forcedShaderPosition = BaseDamageable.Player.TargetPoint.Center;
				}
				// For the player, or when no damageable is set, the HUD effect is forced to the
				// player's centre.
				base.SpawnHUDEffect(this._hudEffectClone._transformEffect, ref nTime, effectSideA, effectSideB, new Vector3(0.5f, 0.25f, 0.5f) * 3f, forcedShaderPosition: forcedShaderPosition);
				if (normalizedBeamProgress == 1f)
				{
					this._hudEffectClone.Spawn(this._beamTargetHitPoint + (this.weaponOrigin.Position() - this._beamTargetHitPoint).normalized * -1.2f);
				}
			}
			// While progress is exactly 0, the player is turned to face the weapon on Y only and
			// stunned for 0.25 with animators stopped. The 9000° step makes RotateTowards a full
			// snap.
			if (normalizedBeamProgress == 0f && BaseDamageable.Player != null)
			{
				Vector3 eulers = new Vector3(BaseDamageable.Player.transform.eulerAngles.x, Quaternion.LookRotation(this.weaponOrigin.Position() - BaseDamageable.Player.transform.position).eulerAngles.y, BaseDamageable.Player.transform.eulerAngles.z);
				BaseDamageable.Player.transform.rotation = Quaternion.RotateTowards(BaseDamageable.Player.transform.rotation, Quaternion.Euler(eulers), 9000f);
				PlayerController player = PlayerController.Player;
				player.Stunned.Set(flag: true, base.gameObject);
				player.m_stunDurationTracker = 0.25f;
				player.AnimCont.StopAnimators();
				player.AnimCont.Idle();
				player.AnimCont.StopAll();
			}
			yield return null;
		}
		// Stops this routine through its stored handle and clears the flags. If no handle was
		// stored, this does nothing.
		this.CancelTripRoutine();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CancelTripRoutine()
	{
		// Only acts when a handle is stored. Clearing the flags also drops a pending OnTripped.
		if (this._tripRoutine != null)
		{
			base.StopCoroutine(this._tripRoutine);
			this._tripRoutine = null;
			this._isTripped = false;
			this._isTrippedByPlayer = false;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void CancelTripRoutines()
	{
		for (int i = 0; i < DunGen.RoomInstances.Count; i++)
		{
			// Reaches only the first EnemyTripwire found in each room instance.
			DunGen.RoomInstances[i].GetComponentInChildren<EnemyTripwire>()?.Weapon.CancelTripRoutine();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateAttachPoint()
	{
		// Casts down over 3 units from 2 above the active terrain's height. A terrain height of 5
		// starts the ray at y 7 and reaches y 4. Needs an active terrain.
		if (this.originAttachPoint != null)
		{
			Vector3 position = this.originAttachPoint.position;
			float height = Terrain.activeTerrain.SampleHeight(position);
			Ray destPoint = new Ray(new Vector3(position.x, height + 2f, position.z), Vector3.down);
			RaycastHit hitInfo;
			if (this._isDynamicObstacle)
			{
				LayerMask mask = -1;
				if (this._hasTripped)
				{
					// Before any trip the dynamic mask stays -1 (all layers). After tripping, the
					// no-player mask is combined with enemy layers; ENEMIES is used when the
					// player is the damageable, and ENEMY otherwise. A pending player trip uses
					// the pre-trip mask instead.
					mask = ((BaseDamageable.Player == null || (object)this._beamTargetDamageable != BaseDamageable.Player) ? ((int)this._tripwireLayerMaskNoPlayer | (int)LayerMasks.ENEMY) : ((int)this._tripwireLayerMaskNoPlayer | (int)LayerMasks.ENEMIES));
				}
				else if (this._isTripped)
				{
					mask = ((BaseDamageable.Player == null || (object)this._beamTargetDamageable != BaseDamageable.Player) ? ((int)this._tripwireLayerMaskNoPlayer | (int)LayerMasks.ENEMY) : ((int)this._tripwireLayerMask | (int)LayerMasks.ENEMIES));
				}
				if (Physics.Raycast(destPoint, out hitInfo, 3f, mask))
				{
					this.originAttachPoint.position = hitInfo.point;
				}
			}
			LayerMask surfaceMask = LayerMask.GetMask(LayerMasks.GROUND, LayerMasks.WATER);
			// The ground or water cast runs last and wins when it hits, placing the point 0.02
			// above that surface.
			if (Physics.Raycast(destPoint, out hitInfo, 3f, surfaceMask))
			{
				this.originAttachPoint.position = hitInfo.point + Vector3.up * 0.02f;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public float ClosestPtSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, ref float s, ref float t, ref Vector3 c1, ref Vector3 c2)
	{
		// Closest points between segments p1–q1 and p2–q2. s and t are the parameters along each
		// segment, c1 and c2 the points, and the return value their squared distance. Segments
		// (0,0,0)–(2,0,0) and (1,1,0)–(1,-1,0) give s 0.5, t 0.5, c1 = c2 = (1,0,0) and a result
		// of 0.
		Vector3 d1 = q1 - p1;
		Vector3 d2 = q2 - p2;
		Vector3 r = p1 - p2;
		float a = d1.sqrMagnitude;
		float e = d2.sqrMagnitude;
		float b = Vector3.Dot(d1, d2);
		float c = Vector3.Dot(d1, r);
		float f = Vector3.Dot(d2, r);
		// Parallel segments (a·e − b² = 0) start from s = 0.5.
		float sValue = ((a * e - b * b != 0f) ? Mathf.Clamp((b * f - c * e) / (a * e - b * b), 0f, 1f) : 0.5f);
		float tValue = (b * sValue + f) / e;
		// A t outside 0..1 is clamped to the nearer end, and s is recomputed for that endpoint.
		if (tValue < 0f)
		{
			tValue = 0f;
			sValue = Mathf.Clamp(0f - c / a, 0f, 1f);
		}
		else if (tValue > 1f)
		{
			tValue = 1f;
			sValue = Mathf.Clamp((b - c) / a, 0f, 1f);
		}
		s = sValue;
		t = tValue;
		c1 = p1 + d1 * sValue;
		c2 = p2 + d2 * tValue;
		return (c1 - c2).sqrMagnitude;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsPointInCapsule(Vector3 p1, Vector3 p2, Vector3 pos, float radius, float pointRadius = 0f)
	{
		Vector3 segmentEnd;
		Vector3 segment;
		// After a completed trip on a damageable target, the segment ends at the stored hit point.
		// Otherwise p2 serves as both the end and the length vector. Radii add before squaring, so
		// 0.65 and 0.35 give 1.0.
		if (this._hasTripped && this._hasBeamTargetDamageable)
		{
			segmentEnd = this._beamTargetHitPoint;
			segment = segmentEnd - p1;
		}
		else
		{
			segment = p2;
			segmentEnd = p2;
		}
		float result = this.CylTest_CapsFirst(p1, segmentEnd, segment.sqrMagnitude, (radius + pointRadius) * (radius + pointRadius), pos);
		return !Mathf.Approximately(0f, result);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public float CylTest_CapsFirst(Vector3 pt1, Vector3 pt2, float lengthsq, float radius_sq, Vector3 testpt)
	{
		// Returns the flat squared distance to pt1 when the point is behind pt1 along the axis, or
		// to pt2 when dot exceeds lengthsq. Otherwise it returns the flat squared axis length if
		// toTest² − dot is within radius_sq, and 0 if not. For pt2 (10,0,0), lengthsq 100,
		// radius_sq 1 and test point (5,0.5,0): dot 50, 25.25 − 50 ≤ 1, so it returns 100.
		Vector3 toTest = testpt - pt1;
		Vector3 axis = pt2 - pt1;
		float dot = Vector3.Dot(axis, toTest);
		if (dot < 0f)
		{
			return (pt1.WithY(0f) - testpt.WithY(0f)).sqrMagnitude;
		}
		if (lengthsq < dot)
		{
			return (pt2.WithY(0f) - testpt.WithY(0f)).sqrMagnitude;
		}
		float distanceSq = toTest.sqrMagnitude - dot;
		if (!(distanceSq > radius_sq))
		{
			return (pt1.WithY(0f) - pt2.WithY(0f)).sqrMagnitude;
		}
		return 0f;
	}
}
