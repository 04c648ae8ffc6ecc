using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Enemy : BaseDamageable, GameplayAudioManager.IGameplayAudioInstance
{
    //This is the enemy type
    public enum Type { Jock, Jumper, RollerBall, Frog, Guardian, Barnacle, Balloon, Ringer, Boxer, BossBasic, Mimic, Shocker, Tripwire, Forcefield, ShockerAndForcefield, DemonBall, UFO, Angel, NONE }
    public Type _enemyType;

    //This is the state the enemy is currently in the FSM
    public enum State { Idle, Alerted, Stunned, Attacking, Reloading, Frozen, Flying, Hidden, Die }

    //This is the list of weapons the enemy has access to it
    public List<EnemyWeapon> weapons;
    public Dictionary<string, int> _weaponDict;
    public int _weaponIndex;
    public EnemyWeapon _currentWeapon;
    public bool _hasWeapon;

    public bool _isStatic;
    public Enemy.State stateOnAlert;
    public float alertDist;
    public float loseTargetDist;
    public float flyTimer;
    public float flyTimerMultiplier;
    public float flyTimerMultiplierFade;

    public EnemyWeapon CurrentWeapon => _currentWeapon;
    public bool HasWeapon => _hasWeapon;
    public virtual bool IsStatic { get { return _isStatic; } set { _isStatic = value; } }
    public int WeaponIndex { get { return _weaponIndex; } set { _weaponIndex = value; } }
    public float AlertDist { get { return alertDist; } }
    public float LoseTargetDist { get { return loseTargetDist; } }
    public float StateTimer { get { return stateTimer; } }

    public float stateTimer;
    public float alertedDelay;
    public float stunnedDelay;
    [Tooltip("This is the DEFAULT time for attacking. Overridden by weapon!")] public float attackLength;
    [Tooltip("This is the DEFAULT time for reloading. Overridden by weapon!")] public float reloadLength;
    public float freezeLength;
    public float flyingLength;

    public float attackLengthValue { get { if (_currentWeapon) { return _currentWeapon.attackLengthValue; } return attackLength; } }
    public float reloadLengthValue { get { if (_currentWeapon) { return _currentWeapon.reloadLengthValue; } return reloadLength; } }
    public GameObject flyingAvatar;
    public Vector3 _flyingPositionStart;
    public Vector3 _flyingPositionEnd;
    public Transform attackTarget;
    public IceBlock _iceBlock;
    public bool _isFlying;

    public Enemy.State currentState;
    public bool countInEnemyTotal;
    public bool canBeStunned;

    public bool rotateHead;
    public Transform head;
    public Vector3 headRotateOffset;
    public Vector3 headDriftValues;
    public float _headDriftSeed;
    public float headReloadLookBackTime;

    public Transform bodyHolder;
    public bool rotateBody;
    public bool rotateToVelocity;
    public Vector3 _velocity;
    public Vector3 _lastPosition;
    public bool randomizeStartRotation;
    public float bodyRotateSpeed;

    public BreakableFractureFX _fractureFX;

    public bool showStateParticleFX;

    public LayerMask _lineOfSightMask;
    public bool attackRequiresLineOfSight;

    public EnemyWave _enemyWave;
    public Animator _animator;
    public EnemyAnimationController _enemyAnimation;
    public Enemy _enemyDependency;

    public override void Setup()
    {
        base.Setup();

        SetupEnemyWeapons();

        EnemySetup();
    }

    public virtual void SetupEnemyWeapons()
    {
        if (weapons == null || weapons.Count == 0)
            return;

        var init = weapons[0];
        init.Setup(this);
        _currentWeapon = init;
        _hasWeapon = true;

        _weaponDict = new Dictionary<string, int>();
        _weaponDict.Add(init.ID, 0);
        for (int i = 1; i < weapons.Count; i++)
        {
            weapons[i].Setup(this);
            if (!_weaponDict.ContainsKey(weapons[i].ID)) _weaponDict.Add(weapons[i].ID, i);
        }
    }

    public virtual Collider[] GetCollidersToIgnore()
    {
        return GetComponentsInChildren<Collider>();
    }

    public Animator GetAnimator()
    {
        if (_animator)
        {
            return _animator;
        }

        return null;
    }

    public const float ANIMATION_SPEED_VARIABILITY = 0.2f;

    public override Enemy.Type GetEnemyType()
    {
        return _enemyType;
    }

    public float _ambientSFXStartVol;
    public ClockStone.AudioObject _ambientAudioObject;
    public string _ambientSFX;

    public bool _canTargetPlayer;
    public bool _lostAttackTargetInAlertMode;
    public const float LOSE_TARGET_TIME = 1.5f;
    public const float REGAIN_TARGET_ATTACK_DELAY = 0.4f;
    public const float SNAP_TO_REGAIN_TARGET_ATTACK_DELAY_THRESHOLD = 0.2f;
    public Enemy.State _stateAfterReload;
    public float _loseTargetTimer;
    public bool _hasPlayerLOS;
    public Quaternion lastHeadRot;
    public int[] _weaponCycle;
    public int _currentWeaponInCycle;

    public ClockStone.AudioObject AudioObject => _ambientAudioObject;
    public float TargetVolume => _ambientSFXStartVol * AudioSettings.GlobalSoundEffectsVol * base._tower.audioObject.TargetVolume * UIMenuController.CurrentAudioSettings().TargetVolume * GameplayAudioManager.GetVolumeMultiplier(this);

    public void SetEnemyDependency(Enemy other)
    {
        _enemyDependency = other;
    }

    //set enemy default values
    public virtual void EnemySetup()
	{
        if(_animator != null)
        {
            _animator.speed += UnityEngine.Random.Range(-ANIMATION_SPEED_VARIABILITY, ANIMATION_SPEED_VARIABILITY);
        }
        _canTargetPlayer = true;

        _lastPosition = transform.position;

		//setup the delay between state switches
		alertedDelay = 1.5f;
		stunnedDelay = 0.5f;

		//setup the state
		currentState = State.Idle;

		_hasPlayerLOS = false;
		_stateAfterReload = State.Frozen;
		_loseTargetTimer = 0.0f;

		//stuff for default sine movement
		lastHeadRot = Quaternion.identity;

		_weaponCycle = null;
		_currentWeaponInCycle = -1;

		if (_ambientAudioObject != null)
		{
			SetAudioObject(_ambientAudioObject);
		}
	}

	public virtual void EnemyStart()
	{
		//setup fracture effects for freezing
		if (_fractureFX != null)
		{
			_fractureFX.SetOriginals();
		}

		if (!_ambientAudioObject)
		{
			StartAmbientAudio();
		}
	}

	public void StartAmbientAudio()
	{
		if (!UIMenuController.CurrentAudioSettings()) return;

		if (!string.IsNullOrWhiteSpace(_ambientSFX))
		{
			VolumeBurstChecker.PlaySFXAtPointRandomVol(_ambientSFX, transform.position, 0.5f, 1, -1, GameplayAudioManager.SFX_Group_Intense);
		}
	}

	public void SetState(State newState)
	{
		//call these setters whenever we change FSM states
		switch (newState)
		{
			case State.Idle:
				if (currentState == State.Idle) return;
				SetCanTargetPlayer(true);
				OnSetIdle();
				break;
			case State.Alerted:
                if (currentState == State.Frozen) return;
                if(currentState == State.Alerted) return;
                if (currentState == State.Stunned && stateTimer > 0.0f) return;
                SetCanTargetPlayer(true);
				OnSetAlerted();
				break;
			case State.Stunned:
                if (currentState == State.Frozen) return;
                if (currentState == State.Stunned) return;
                SetCanTargetPlayer(true);
				OnSetStunned();
				break;
			case State.Attacking:
                if (_enemyAnimation)
                {
                    _enemyAnimation.Attack();
                }
                if (currentState == State.Frozen) return;
				SetCanTargetPlayer(true);
				OnSetAttacking();
				break;
			case State.Reloading:
				if (currentState == State.Reloading) return;
				if (currentState != State.Frozen) _stateAfterReload = State.Alerted;
				SetCanTargetPlayer(false);
				OnSetReloading();
				break;
			case State.Frozen:
				SetCanTargetPlayer(false);
				OnSetFrozen();
				break;
			case State.Flying:
				OnSetFlying(true);
				if (this is EnemyForcefieldCaster)
					_isFlying = true;
				break;
			case State.Hidden:
				OnSetHidden(true);
				break;
		}

		//set the new state
		currentState = newState;
	}

	//called when enemy is enabled
	public override void OnEnable()
	{
		base.OnEnable();

		//reset some stuff
		SetState(State.Idle);
		_onResetFlag = false;

		//make sure this is there for enemies with null head
		headRotateOffset = Vector3.zero;

		//make sure we search for a new target on enable
		attackTarget = null;

		//make sure we have a path to start
		_hasCurrentWaypoint = false;
	}

	//called when enemy is disabled
	public override void OnDisable()
	{
		base.OnDisable();

        //all enemies now have fracture FX, so  we can reconstruct them safely
        if (_fractureFX != null)
        {
            _fractureFX.Reconstruct(transform);
        }

        //stop any sounds
        if (_ambientAudioObject) this.StopAudio(_ambientAudioObject);

		//kill any particle effects we've started
		if (_particleEffect != null)
		{
			Destroy(_particleEffect);
		}
	}

	//update the enemies
	public override void OnUpdate(float deltaTime)
	{
		//update our three core systems, plus the base class
		base.OnUpdate(deltaTime);

		//basic stuff
		stateTimer -= deltaTime * _animationPausedT;

        if (EnemyManager.IsAltGame()) return;

		_weaponNotAttacking = _currentWeapon && _currentWeapon.GetState() != EnemyWeapon.State.Attacking;

        if (attackTarget != null && (Vector3.Distance(transform.position, attackTarget.position) > loseTargetDist || attackTarget.position.y - Physics.gravity.y * Time.deltaTime <= -.1f)) attackTarget = null;

		EnemyUpdate();
	}

	//set current weapon from weaponcycle
	public void SetWeaponCycle(int[] weaponCycle)
	{
		_weaponCycle = weaponCycle;
		_currentWeaponInCycle = 0;
		SetWeapon(_weaponCycle[_currentWeaponInCycle]);
	}

	//increments current weapon from weapon cyle
	public void CycleWeapon()
	{
		if (_weaponCycle != null && _currentWeaponInCycle >= 0)
		{
			++_currentWeaponInCycle;

			if (_currentWeaponInCycle >= _weaponCycle.Length)
				_currentWeaponInCycle = 0;

			SetWeapon(_weaponCycle[_currentWeaponInCycle]);
		}
	}

	//turns off current weapon cycle and sets our current weapon to none
	public void ClearWeaponCycle()
	{
		_weaponCycle = null;
		_currentWeaponInCycle = -1;
		//set by ID because we want to ignore the ID check
		SetWeapon("none");
	}

	//returns a weapon ID from our current weapons
	public int GetWeaponID(string ID)
	{
		if (_weaponDict != null)
		{
			int weaponID;
			if (_weaponDict.TryGetValue(ID, out weaponID))
			{
				return weaponID;
			}
			else
			{
				//we didn't find a weapon with this ID, let's create one
				TextAsset weaponTextAsset = ResourceLoader.GetInteractableTextAsset(ID);
				EnemyWeapon newWeapon = new EnemyWeapon();
				newWeapon.SetData(weaponTextAsset);
				weapons.Add(newWeapon);

				//set it up
				int index = weapons.Count - 1;
				weapons[index].data.index = index;
				weapons[index].Setup(this);

				//set our DICT value, this saves us time on sets later!
				_weaponDict.Add(ID, weapons[index].data.index);

				return index;
			}
		}

		return -1;
	}

	//sets our current weapon
	public void SetWeapon(string ID)
	{
		//if ID is none, then we don't have a current weapon, lets set null
		if (ID == "none")
		{
			_currentWeapon = null;
			return;
		}

		int weaponID = GetWeaponID(ID);
		if ((weaponID >= 0) && _currentWeapon == null || (_currentWeapon != null && _currentWeapon.data.ID != ID))
		{
			SetWeapon(weaponID);
		}
	}

	//sets our current weapon
	public void SetWeapon(int index)
	{
		if (index >= 0 && index < weapons.Count)
		{
			//if this weapon is already current, lets return me!
			if (weapons[index] == _currentWeapon)
				return;

			//reset any existing weapon stuff here
			_currentWeapon = weapons[index];
			_currentWeapon.Reset();
			_hasWeapon = true;
		}
	}

	public void SetNextWeapon()
	{
		int index = _currentWeapon.data.index + 1;
		if (index >= weapons.Count)
		{
			index = 0;
		}

		SetWeapon(index);
	}

	#region State changes
    //BE CAREFUL WITH THESE ACTIONS, THEY DON'T HAVE BOOL CHECKS
    //These are basic state changes called by SetState()
    public virtual void OnSetIdle()
	{
		//reset some things
		_lostAttackTargetInAlertMode = false;
	}
	public virtual void OnSetAlerted()
	{
		//state timer delay
		stateTimer = alertedDelay;

		//reset current weapon before we trigger
		if (_currentWeapon) _currentWeapon.Reset();
	}

	public virtual void OnSetStunned()
	{
		stateTimer = stunnedDelay;

		PlayHitReaction();

		//stop any actions
		if (_currentWeapon)
		{
			//IMPORTANT: call StopAction, not _currentWeapon.StopAction here - it will break!
			//StopAction handles different stuff for each type of state, whreas WeaponStopAction does not
			StopAction(currentState);
		}
	}

	public virtual void OnSetAttacking()
	{
		stateTimer = attackLengthValue;

		//the weapon starts its attack
		if (_currentWeapon) _currentWeapon.ActionStart(EnemyWeapon.State.Attacking);
	}

	public virtual void OnSetReloading()
	{
		stateTimer = reloadLengthValue;

		//stop any actions
		if (_currentWeapon) _currentWeapon.StopActionAfterDelay(stateTimer);
	}

	public virtual void OnSetFlying(bool flying)
	{
	}

	public const AxKEasing.EaseType DEFAULT_FLYING_EASE = AxKEasing.EaseType.EaseInOutQuad;
	public AxKEasing.EaseType _flyingEaseType;

	public EnemyWaypointPath _currentWaypointPath;
	public bool _hasCurrentWaypoint;
	public EnemyWaypoint _currentWaypoint;

	public void SetFlySpeedMultiplier(float factor)
	{
		flyTimerMultiplier = factor;
	}

	public EnemyWaypoint CurrentWaypoint => _currentWaypoint;
	public bool HasCurrentWaypoint => _hasCurrentWaypoint;

	public void SetCurrentWaypoint(EnemyWaypoint newWaypoint)
	{
		_hasCurrentWaypoint = true;
		_currentWaypoint = newWaypoint;

		//we want to start our waypoint path here
		if (_currentWaypoint.path)
		{
			FlyToPath(_currentWaypoint.path, false, _currentWaypoint.path.flyingSpeedMultiplier);
		}
	}

	public void SetFlyingEaseType(AxKEasing.EaseType newEase)
	{
		_flyingEaseType = newEase;
	}

	public void ResetFlyingEaseType()
	{
		SetFlyingEaseType(DEFAULT_FLYING_EASE);
	}

	public virtual void UpdateFlying()
	{
	}

	public float GetFlyTime()
	{
		float flyTime = flyTimer;
		//if hve currentwaypoint, we use waitime mostly
		if (_currentWaypoint)
		{
			flyTime = flyTimer + _currentWaypoint.data.waitTime;
		}

		flyTime *= flyTimerMultiplier;

		return flyTime;
	}

	//stop flying
	public virtual void StopFlying()
	{
		SetState(State.Idle);
		attackTarget = null;
		if (_hasRigidbody)
		{
			_weaponNotAttacking = true;

			//kill our bonus force
			_rigidbody.velocity = Vector3.zero;
                _rigidbody.isKinematic = false;
		}
	}

	public virtual void FlyToPosition(Vector3 position, bool setStateFlying = true)
	{
		_flyingPositionStart = transform.position;
		_flyingPositionEnd = position;

		flyTimerMultiplier = flyTimerMultiplierFade = 1;

		_startTime = Time.time;
		if (setStateFlying)
			SetState(State.Flying);
	}

	public virtual void FlyToPath(EnemyWaypointPath waypointPath, bool setStateFlying = true, float flyTimerMultiplier = 1.0f)
	{
		//don't fly to empty paths
		if (waypointPath._count <= 0)
			return;

		//set new path
		_currentWaypointPath = waypointPath;
		_currentWaypointPath.ResetParent();
		SetCurrentWaypoint(_currentWaypointPath.GetPositionAtID(-1));

		//start flying
		FlyToPosition(_currentWaypoint.data.position, setStateFlying);

		//set flyingspeedmultiplier
		this.flyTimerMultiplier *= flyTimerMultiplier;

		//set ease and speed
		SetFlyingEaseType(_currentWaypoint.GetEaseType());
		SetFlySpeedMultiplier(this.flyTimerMultiplier * _currentWaypoint.data.speedMultiplier);
	}
	#endregion

	#region Hidden/Frozen
	//called when we set hidden
	public virtual void OnSetHidden(bool hidden)
	{
		//kill all weapon and FSM stuff here
		_currentWeapon = null;
	}

	//called when we set frozen state
	public virtual void OnSetFrozen()
	{
		//disable colliders
		_colliderThing.SetColliderActive(false);

		//disable rigidbody
		if (_hasRigidbody) _rigidbody.isKinematic = true;

		if (_animator)
		{
			_animator.SetFloat("isIdle", (float)currentState);
		}

		//fracture effect
		if (_fractureFX)
		{
			_fractureFX.Fracture(transform);
		}

		//our ice block freezes around us
		if (_iceBlock)
		{
			leftIceBlock = _iceBlock;
			_iceBlock.SetupEnemy(this);
			_iceBlock.SetState(IceBlock.IceBlockState.Frozen, force: false);
		}
	}

	public virtual void OnUnFrozen()
	{
		//enable colliders
		_colliderThing.SetColliderActive(true);

		//enable rigidbody
		if (_hasRigidbody) _rigidbody.isKinematic = false;

		//set the state here back to alerted and find a new target
		currentState = Enemy.State.Idle;
		SetState(Enemy.State.Alerted);
		attackTarget = SearchForTarget();

		if (_fractureFX)
		{
			_fractureFX.Reconstruct(transform);
		}
	}
	#endregion

	public virtual void PlaceOnGround()
	{
		var desiredOffsetHeight = GetPositionOffsetHeight();

		//raycast down to find the floor
		var dist = Vector3.Distance(transform.position, transform.position - Vector3.up * desiredOffsetHeight);
		// reposition for the enemy size, we assume a cube about desiredOffsetHeight size
		var targetPos = _colliderThing.GetLowestPosition();
		var ray = new Ray(targetPos, Vector3.down);
		if (Physics.Raycast(ray, out RaycastHit rayHit, dist, LayerMask.GetMask("Ground"))) {
			//set the position accordingly
			if (_colliderThing)
				transform.position = transform.position - Vector3.up * (_colliderThing
					.GetPointBottomOffset(Enemy.State.Idle, transform.position).y - rayHit.point.y);
			else 
				transform.position = transform.position - Vector3.up * ((transform.position.y - desiredOffsetHeight) - rayHit.point.y);
		}
	}

	public float GetPositionOffsetHeight()
	{
		return (0.5f + GetIceBlockSize() / 2);
	}

	public virtual float GetIceBlockSize()
	{
		return 0.2f;
	}

	//always call this when bool _hasTarget == false, it will loop through our targets list with a tag to find the next target
	//this is called in ENEMY_SEARCHING_FOR_TARGET
	public virtual Transform SearchForTarget()
	{
		if (!_canTargetPlayer) return null;

		if (_hasWeapon)
		{
			var pos = KnitSpace.Instance.GetBestPosition(transform.position,
				_hasCurrentWaypoint ? _currentWaypoint.HideOffset : 0);
			if (pos.HasValue) {
				return pos.Value.targetObject;
			}
		}

		return null;
	}

	//Set with enemy wave
	public void SetEnemyWave(EnemyWave w)
	{
		if (_enemyWave) _enemyWave.RemoveSpawnList(this);
		_enemyWave = w;
		if (_enemyWave)
		{
			EnemyManager.AddWaveDependency(_enemyWave);
			_enemyWave.RegisterEnemy(this);
		}
	}

	public bool _hasLineOfSight;

	public bool HasLineOfSight => _hasLineOfSight;

	public bool GetPlayerLineOfSight()
	{
        if (_enemyDependency)
        {
            _hasLineOfSight = _enemyDependency._hasLineOfSight;
        }
        else
        {
            _hasLineOfSight = EnemyManager.IsAltGame() ? LocalPlayer.HasLineOfSight(transform.position) : (LocalPlayer.player && KnitSpace.HasLOS(transform.position, LocalPlayer.Head.position, _lineOfSightMask));
        }

		return _hasLineOfSight;
	}

	//called every update tick while enemy is enabled
	public virtual void EnemyUpdate()
	{
		//update the FSM
		switch (currentState)
		{
			case State.Idle:
				//do idle stuff here
				if (_hasWeapon && _weaponNotAttacking)
				{
					_currentWeapon.ResumeAction();
				}

				//a target seen within the alert distance alerts us
				if (attackTarget == null) attackTarget = SearchForTarget();
				if (attackTarget != null && Vector3.Distance(transform.position, attackTarget.position) <= alertDist) SetState(State.Alerted);
				break;

			case State.Alerted:

				//face the attack target here
				if (attackTarget != null && _enemyDependency)
				{
					attackTarget = _enemyDependency.attackTarget;
				}
				if (attackTarget != null)
				{
					//this is the behaviour specific target direction
					Vector3 targetDir = new Vector3(attackTarget.position.x, transform.position.y, attackTarget.position.z) - transform.position;

					//this is the heads new euler rotation value
					Quaternion targetRotation = RotateTowards(head.transform.rotation, Quaternion.LookRotation(targetDir, Vector3.up), 3.2f, true);
					head.transform.rotation = targetRotation;

					headRotateOffset = Vector3.zero;
				}

				_loseTargetTimer += Time.deltaTime;
				if (_loseTargetTimer >= LOSE_TARGET_TIME)
				{
					if (_lostAttackTargetInAlertMode)
					{
						attackTarget = SearchForTarget();
					}
					_lostAttackTargetInAlertMode = false;
				}

				//state timer check
				if (stateTimer <= 0.0f)
				{
					//reset state timer
					stateTimer = alertedDelay;

					//if we have weapon
					if (_hasWeapon)
					{
						//do alerted stuff here
						if (_weaponNotAttacking && attackTarget != null)
						{
							//if no LOS, all we can do is wait for LOS
							if (attackRequiresLineOfSight && attackTarget == LocalPlayer.Transform && !GetPlayerLineOfSight())
							{
								break;
							}

							//do raycast check for LOS here :)
							//only set enemy to attacking when they have clear shot!
							RaycastHit hit;
							if (Physics.Linecast(attackTarget.position, transform.position, out hit, _lineOfSightMask))
							{
                                if (!hit.transform.CompareTag("Player") && !hit.transform.CompareTag("BreakablePart")) break;
							}

							SetState(State.Attacking);

							//check if we have previous target, if so, allow for smooth switching!
							if (_attackTargetPrevious != null)
							{
								//login for knit space stuff
								KnitSpaceTrackedObject targetKSTO = KnitSpace.Instance.GetTrackedObjectFromTransform(_attackTargetPrevious);
								if (targetKSTO != null)
								{
									targetKSTO.Untarget(this);
								}

								_attackTargetPrevious = null;

								//snap with seamless target switch
								if (Vector3.Distance(head.transform.eulerAngles, attackTarget.transform.position) < 0.2f)
								{
									stateTimer -= REGAIN_TARGET_ATTACK_DELAY;
								}

							}
						}
					}
				}
				break;

			case State.Stunned:

				//do stunned stuff here
				if (stateTimer <= 0.0f)
				{
					SetState(stateOnAlert);
				}

				//face the attack target here
				if (attackTarget != null)
				{
					head.transform.LookAt(new Vector3(attackTarget.position.x, transform.position.y, attackTarget.position.z));
					headRotateOffset = Vector3.zero;
				}
				break;

			case State.Attacking:

				//do attacking stuff here
				if (_weaponNotAttacking && !isFrozen)
				{
					//set alerted state after we attack!
					if (attackTarget != null && (!attackRequiresLineOfSight || GetPlayerLineOfSight()))
					{
						SetState(State.Alerted);

						//check if we have weapon OR if we are still to attack our old target
						if (_hasWeapon)
						{
							//if current attack target is equal to old attack target, hold the enemy back!
							if (attackTarget == _attackTargetPrevious)
							{
								return;
							}
						}
					}
					else
					{
						if (!_hasWeapon)
						{
							attackTarget = SearchForTarget();

							//no more target, lets face our forward vector
							if (attackTarget == null)
							{
								attackTarget = transform;
							}
						}

						SetState(State.Idle);
					}
				}
				break;

			case State.Reloading:

				//face the attack target here
				if (attackTarget != null)
				{
					//make the head look at the player
					Vector3 targetDir = new Vector3(attackTarget.position.x, transform.position.y, attackTarget.position.z) - transform.position;

					//this is the heads new euler rotation value
					Quaternion targetRotation = RotateTowards(head.transform.rotation, Quaternion.LookRotation(targetDir, Vector3.up), 500f, true);
					head.transform.rotation = targetRotation;

					//offset the head rotation to look back at the player a little bit when it reloads
					headRotateOffset = (head.rotation.eulerAngles - lastHeadRot.eulerAngles) * 2.5f;

					headRotateOffset.x = Mathf.Clamp((((Mathf.PI * 2) - (headRotateOffset.x * Mathf.Deg2Rad)) * 1.5f) * Mathf.Rad2Deg, -Mathf.Infinity, 0);

					//lerp our head rotation offset back to normal
					headRotateOffset = Vector3.Lerp(headRotateOffset, Vector3.zero, headReloadLookBackTime);
				}

				//do Reloading stuff here
				if (stateTimer <= 0.0f)
				{
					//resume the weapon action here? need to test with enemies that have a static weapon (guardian)
					if (_currentWeapon)
					{
						_currentWeapon.ResumeAction();
					}

					SetState(_stateAfterReload);
					_stateAfterReload = State.Frozen;
				}
				break;

			case State.Frozen:

				if (_enemyAnimation)
				{
					_enemyAnimation.Hit();
				}

				//do frozen stuff here
				if (_iceBlock != null)
				{
					var offset = GetPositionOffsetHeight();
					//force always on the ground, bodyHolder.transform.rotation will be used to offset from the ground
					_iceBlock.transform.position =
						_iceBlock.TextNode.transform.position = new Vector3(transform.position.x, transform.position.y - offset, transform.position.z);

					//override the scale 
					var scale = GetIceBlockSize();
					_iceBlock.transform.localScale = new Vector3(scale, scale, scale);
				}
				break;

			case State.Flying:

				if (_enemyAnimation)
				{
					_enemyAnimation.Hit();
				}

				//do flying stuff here
				UpdateFlying();
				break;
		}

		//Head drift offset, we want this to happen always regardless of states so that enemies look alive
		if (rotateHead)
		{
			_timeSinceStart = Time.time - _startTime;

			float time = _timeSinceStart + _headDriftSeed;
			headRotateOffset += new Vector3(
				Mathf.Sin(time * headDriftValues.x),
				Mathf.Cos(time * headDriftValues.y),
				Mathf.Tan(time * headDriftValues.z));

			//helper to make sure our headoffsets are never explosive
			if (headRotateOffset.x > 180 || headRotateOffset.x < -180)
			{
				float rotDifX = headRotateOffset.x - lastHeadRot.x;
				if (Mathf.Abs(rotDifX) > 5f)
				{
					headRotateOffset.x = lastHeadRot.x;
				}
			}
			if (headRotateOffset.y > 180 || headRotateOffset.y < -180)
			{
				float rotDifY = headRotateOffset.y - lastHeadRot.y;
				if (Mathf.Abs(rotDifY) > 5f)
				{
					headRotateOffset.y = lastHeadRot.y;
				}
			}
			if (headRotateOffset.z > 180 || headRotateOffset.z < -180)
			{
				float rotDifZ = headRotateOffset.z - lastHeadRot.z;
				if (Mathf.Abs(rotDifZ) > 5f)
				{
					headRotateOffset.z = lastHeadRot.z;
				}
			}

			head.transform.rotation = Quaternion.Euler(head.rotation.eulerAngles + headRotateOffset);

			lastHeadRot = head.transform.rotation;
		}

		if (_hasRigidbody)
		{
			//always clamp y value on the way down, this is weird physics thing and doesnt always happen!
			if (_rigidbody.velocity.y < Physics.gravity.y * Time.deltaTime && _rigidbody.velocity.y > -100)
			{
				_rigidbody.velocity = new Vector3(_rigidbody.velocity.x, currentState == State.Frozen ? Physics.gravity.y * Time.deltaTime : _rigidbody.velocity.y, _rigidbody.velocity.z);
			}
		}

		// rotate with the walk
		if (bodyHolder)
		{
			if (rotateToVelocity)
			{
				float value = Vector3.SignedAngle(Vector3.forward, new Vector3(-_rigidbody.velocity.x, 0, _rigidbody.velocity.z), Vector3.up);

				if (_velocity.sqrMagnitude > 2.2f)
					bodyHolder.transform.rotation = Quaternion.Euler(bodyHolder.transform.rotation.eulerAngles.x, value, bodyHolder.transform.rotation.eulerAngles.z);

				_velocity = (_lastPosition - transform.position);
				_lastPosition = transform.position;
			}
		}
	}

	public override void UpdateHealthBar()
	{
		if (gameObject == null)
		{
			return;
		}

		base.UpdateHealthBar();
	}

	public void OnHitFreeze(Vector3 hitPosition, int damage)
	{
        //disable ourselves
        if (_enemyType == Type.Barnacle) transform.position = new Vector3(transform.position.x, transform.position.y - 30, transform.position.z);

        transform.position += Vector3.up * 3;

        //need to start here so our adrenaline doesnt double tap the death
        _timerCooldown = cooldownLength;
        _isCooldown = true;
        _onResetFlag = false;

        //set state frozen!
        SetState(State.Frozen);

        //start the hit routine after we are frozen
        deathRoutine = this.DoActionAfterDelay(() =>
        { SetHealth(GetHealth() - damage); _onResetFlag = false; }, 2.5f);

        //How to fix boss death
        if (name == "BarnacleMinifig EnemySpawn") GetComponent<EnemyBarnacle>().Die();
    }

	//a good override for all enemies!
	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
        //Optional hit logic method for freeze effects on certain enemies (those with a freeze length)
        if (freezeLength > 0f) OnHitFreeze(hitPosition, damage);

        if(this is EnemyBossBarnacle && damageSource != DamageSource.Damageable)
        {
            SetState(State.Frozen);
            deathRoutine = this.DoActionAfterDelay(delegate { 
                StartCoroutine(DieAnimation());

                if (_fractureFX)
                {
                    _fractureFX.Reconstruct(transform);
                }
            }, 2.0f);
        }else
        {
            base.OnHit(hitPosition, damage, damageSource);
        }

        //a hit that leaves us alive stuns us if we can be stunned
        if (canBeStunned && GetIsAlive()) SetState(State.Stunned);

        KinectDebug.WriteText("B");

        return false;
	}

	//kill damage
	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		base.Die(damageSource);

		//can happen life happens
		if (_instance == null)
		{
			return;
		}

		if (damageSource == DamageSource.Damageable)
		{
			//call this here soon as we die, so waves get set
			if (countInEnemyTotal && EnemyManager.instance) EnemyManager.instance.OnEnemyDie(this);
			if (_enemyWave) _enemyWave.OnEnemyDead(this);
		}
	}

	public override void ForceDie()
	{
		//stop any sounds
		if (_ambientAudioObject != null) this.StopAudio(_ambientAudioObject);

		base.ForceDie();

		//set wave conditions if passed
		if (countInEnemyTotal && EnemyManager.instance) EnemyManager.instance.OnEnemyDie(this);
		if (_enemyWave) _enemyWave.OnEnemyDead(this);
	}

	public override IEnumerator DieAnimation()
	{
		VolumeBurstChecker.PlaySFXAtPoint(_deathSFX, transform.position, 1.0f);

		PlayDeathReaction();

		if (EnemyManager.instance)
			EnemyManager.instance.SpawnParticleEffect("death", _particleEffectOffset.position, true, this);
			yield return this.DelayRoutine(0.75f);
        PlayDie();
		yield return this.DelayRoutine(.25f);

		gameObject.SetActive(false);
	}

	public float GetFreezeLength()
	{
		return freezeLength;
	}

	public void SetCanTargetPlayer(bool canTarget)
	{
		_canTargetPlayer = canTarget;
	}

	public override void DrawGizmosSelected()
	{
		//IMPORTANT: always call the base implementation
		base.DrawGizmosSelected();

		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + Vector3.up * alertDist);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position, transform.position + Vector3.up * loseTargetDist);

		if (_currentWeapon != null)
		{
			_currentWeapon.DrawGizmosSelected();
		}
	}
}
