/*
 * The rest of Enemy: the state object it is switched to (with its health state), the body parts
 * its state machine moves (rigidbody, colliders), the timers of its flight, cooldown and death,
 * its reactions, and the small delay helpers its routines use.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class Enemy
{
    /// <summary>
    /// Copied from the state object in SwitchState; the HealthState property still reports Dead
    /// while _isDead is set.
    /// </summary>
    public HealthState _healthState;
    public EnemyState _enemyState;
    public Rigidbody _rigidbodyCache;
    public EnemyColliders _colliderThing;
    public EnemySpawner m_spawner;
    public GameObject _particleEffect;
    public Transform _particleEffectOffset;
    public Transform _attackTargetPrevious;
    public GameObject prefabReference;
    public Coroutine deathRoutine;
    public IceBlock leftIceBlock;
    public string _deathSFX;
    public string _deathEffectSFX;
    public string enemyNameText;
    public Material uiSprite;
    public Material uiBarMaterial;
    public BossUI bossUI;
    public int awardOnBossDead;
    public int weaponDamageOnContact = 1;
    public bool DisableCardCollection;
    public bool _onResetFlag;
    public bool _shouldDustEffect;
    public bool _isTelefragging;
    public EnemyBrains _brainsCache;
    public EnemyVFX _vfx;
    public EnemySound _sound;
    public EnemyStateAnimator _stateAnimator;
    public bool _weaponNotAttacking;
    public bool _isCooldown;
    public bool _isInIceBlockExplosion;
    public bool _isDashing;
    public float _animationPausedT = 1f;
    public float _startTime;
    public float _timeSinceStart;
    public float _timerCooldown;
    public float cooldownLength;

    /// <summary>The boss enemy spawned last, which the boss UI shows.</summary>
    public static Enemy _lastBossEnemySpawned;

    public WorldObject WorldObject
    {
        get { return GetComponent<WorldObject>(); }
    }

    public EnemyBrains _brains
    {
        // The brains are created on first read and kept, so every later read shares one
        // EnemyBrains for this enemy.
        get { return _brainsCache ?? (_brainsCache = new EnemyBrains(this)); }
    }

    public float insideTime
    {
        get { return _brains.insideTime; }
    }

    public Transform _target
    {
        get { return attackTarget; }
        set { attackTarget = value; }
    }

    public Rigidbody rb
    {
        get { return _rigidbody; }
    }

    public EnemyVFX vfx
    {
        // These three accessors cache the component, and if it is missing on the object it is
        // added, so reading one can add a component; Unity's != treats a destroyed cached
        // component as null and fetches again.
        get { return _vfx != null ? _vfx : (_vfx = GetOrAdd<EnemyVFX>()); }
    }

    public EnemySound sound
    {
        get { return _sound != null ? _sound : (_sound = GetOrAdd<EnemySound>()); }
    }

    public EnemyStateAnimator animator
    {
        get { return _stateAnimator != null ? _stateAnimator : (_stateAnimator = GetOrAdd<EnemyStateAnimator>()); }
    }

    public T GetOrAdd<T>() where T : Component
    {
        T component = GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }

    public bool IsInState<T>() where T : EnemyState
    {
        // The is test also matches subclasses of T; CheckState returns null when the current state
        // is not a T.
        return _enemyState is T;
    }

    public T CheckState<T>() where T : EnemyState
    {
        return _enemyState as T;
    }

    public void Knockback(Vector3 force)
    {
        if (_hasRigidbody)
        {
            // An impulse, so the velocity change is force divided by the rigidbody's mass; without
            // a rigidbody nothing happens.
            _rigidbody.AddForce(force, ForceMode.Impulse);
        }
    }

    /// <summary>The blast of an exploding enemy: the manager's explosion effect, sized to the radius.</summary>
    public void ExplosionEffect(float radius)
    {
        if (EnemyManager.instance)
        {
            var effect = EnemyManager.instance.SpawnParticleEffect("Explosion", transform.position, false, this);
            if (effect != null)
            {
                // Uniform scale equal to the radius: radius 3 gives (3, 3, 3); nothing is spawned
                // without a manager.
                effect.transform.localScale = Vector3.one * radius;
            }
        }
    }

    /// <summary>Deals this enemy's hit to whatever damageable owns the collider.</summary>
    public void DealDamage(Collider target)
    {
        var damageable = Utility.GetDamageable(target);
        // The damageable != this check keeps the enemy from hitting itself; the hit carries
        // weaponDamageOnContact, no force, and the enemy's position as the point.
        if (damageable != null && damageable != this)
        {
            damageable.Damage(new Damage(weaponDamageOnContact, 0f, transform.position) { _fromObject = gameObject, _damageSource = DamageSource.Damageable });
        }
    }

    public void ToggleAnimator(string trigger)
    {
        if (_animator)
        {
            _animator.SetTrigger(trigger);
        }
    }

    /// <summary>An attack that reached its target ends in reloading.</summary>
    public void OnAttackEnd()
    {
        SetState(State.Reloading);
    }

    /// <summary>Flashes the materials white on and off at frequency for duration after the time since.</summary>
    public void FlickerWhite(float since, float duration, float strength, float frequency)
    {
        float t = Time.time - since;
        // On while inside duration and the sine is positive, so on for half of each cycle of
        // 2π/frequency seconds: frequency 20 flips about every 0.157 s. Only a call each frame
        // animates it; after duration it writes 0.
        bool on = t < duration && Mathf.Sin(t * frequency) > 0f;
        SetMaterialPropertyFloat(shaderIDFlash, on ? strength : 0f);
    }

    public void Destroy()
    {
        // Object.Destroy on the whole game object; Unity removes it after the current frame's
        // update loop, not at once.
        Destroy(gameObject);
    }

    public EnemyManager Manager
    {
        get { return EnemyManager.instance; }
    }

    public HealthState HealthState
    {
        get { return _isDead ? HealthState.Dead : _healthState; }
    }

    public Rigidbody _rigidbody
    {
        get
        {
            if (_rigidbodyCache == null)
            {
                // Searched on this object and its children only while the cache is null, so a
                // missing or destroyed rigidbody is looked for again on every read.
                _rigidbodyCache = GetComponentInChildren<Rigidbody>();
            }
            return _rigidbodyCache;
        }
    }

    public bool _hasRigidbody
    {
        get { return _rigidbody != null; }
    }

    public bool canAct
    {
        // Acting needs all four: alive, neither Frozen nor Hidden, and the loader allowing spawns.
        get { return GetIsAlive() && currentState != State.Frozen && currentState != State.Hidden && EnemyLoader.Singleton.canSpawn; }
    }

    public bool isStatic
    {
        get { return IsStatic; }
        set { IsStatic = value; }
    }

    public bool isFrozen
    {
        get { return currentState == State.Frozen; }
    }

    public GameObject _instance
    {
        // Unity's == makes this null once the component is destroyed, so the property returns null
        // then instead of failing.
        get { return this != null ? gameObject : null; }
    }

    public static bool IsBoss(GameObject obj)
    {
        var enemy = obj != null ? obj.GetComponentInChildren<Enemy>() : null;
        // Only the first Enemy found on the object or its children counts, and only the BossBasic
        // type is a boss.
        return enemy != null && enemy._enemyType == Type.BossBasic;
    }

    public void SwitchState(EnemyState state)
    {
        // The state object and its health state are stored before SetState runs, so code reacting
        // to the new state already sees them.
        _enemyState = state;
        _healthState = state.healthState;
        SetState(state.State);
    }

    public void FixedUpdate()
    {
        EnemyFixedUpdate();
    }

    /// <summary>
    /// The physics step: while flying, the enemy eases from where it took off to its flight's end
    /// over the fly time, then stops flying.
    /// </summary>
    public virtual void EnemyFixedUpdate()
    {
        if (currentState != State.Flying)
        {
            return;
        }
        float flyTime = GetFlyTime();
        // With flyTime 2 and take-off 1 s ago, t = 0.5 before easing; a fly time of 0 or less sets
        // t to 1 and ends at once. t is not clamped, so the last step may use a t past 1 before
        // StopFlying.
        float t = flyTime > 0f ? (Time.time - _startTime) / flyTime : 1f;
        transform.position = Vector3.LerpUnclamped(_flyingPositionStart, _flyingPositionEnd, AxKEasing.AxKEase.SelectEaseValue(t, _flyingEaseType));
        if (t >= 1f)
        {
            StopFlying();
        }
    }

    /// <summary>The enemy stops holding its place on the waypoint map.</summary>
    public void RemoveEnemyFromMap()
    {
        if (_currentWaypoint != null)
        {
            // The node is left before the flag is cleared; the flag is cleared even with no
            // waypoint.
            _currentWaypoint.LeaveNode();
        }
        _hasCurrentWaypoint = false;
    }

    public void PlaySFXAtPoint(string sfx, float minVolume, float maxVolume)
    {
        VolumeBurstChecker.PlaySFXAtPointRandomVol(sfx, transform.position, minVolume, maxVolume);
    }

    /// <summary>Stops what the weapon does in the given state.</summary>
    public void StopAction(State state)
    {
        if (!_currentWeapon)
        {
            return;
        }
        // Attacking stops the attack; every other state resets the weapon instead.
        if (state == State.Attacking)
        {
            _currentWeapon.StopAttack();
        }
        else
        {
            _currentWeapon.Reset();
        }
    }

    /// <summary>Turns from one rotation toward another by up to speed degrees (per 60th of a second when scaled).</summary>
    public Quaternion RotateTowards(Quaternion from, Quaternion to, float speed, bool scaleWithTime)
    {
        // Scaled speed is degrees per 60th of a second: speed 3 turns 3 degrees a frame at 60 fps
        // and 6 at 30 fps, 180 degrees a second either way.
        return Quaternion.RotateTowards(from, to, scaleWithTime ? speed * Time.deltaTime * 60f : speed);
    }

    public void PlayHitReaction()
    {
        if (_enemyAnimation)
        {
            _enemyAnimation.Hit();
        }
    }

    public void PlayDeathReaction()
    {
        if (_animator)
        {
            _animator.SetTrigger("Die");
        }
    }

    public void PlayDie()
    {
        DieFX();
        DieSFX();
    }

    public void SetAudioObject(ClockStone.AudioObject audioObject)
    {
        _ambientAudioObject = audioObject;
        // Keeps the volume the object had when handed over.
        _ambientSFXStartVol = audioObject.volume;
    }

    public void StopAudio(ClockStone.AudioObject audioObject)
    {
        audioObject.Stop();
        // The ambient reference is cleared only when the stopped object is that same one.
        if (_ambientAudioObject == audioObject)
        {
            _ambientAudioObject = null;
        }
    }

    public void SetIsEnemyInAnyIceBlockExplosion(bool value)
    {
        _isInIceBlockExplosion = value;
    }

    public void OnStopDash()
    {
        _isDashing = false;
    }

    public Material GetUISprite()
    {
        return uiSprite;
    }

    public Material GetUIBarMaterial()
    {
        return uiBarMaterial;
    }

    public Coroutine DoActionAfterDelay(Action action, float delay)
    {
        // The coroutine runs on this enemy, so it stops if the enemy is disabled or destroyed; the
        // wait uses scaled time and a null action is skipped.
        return StartCoroutine(ActionAfterDelayRoutine(action, delay));
    }

    public IEnumerator ActionAfterDelayRoutine(Action action, float delay)
    {
        yield return DelayRoutine(delay);
        action?.Invoke();
    }

    public IEnumerator DelayRoutine(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
}
