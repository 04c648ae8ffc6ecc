using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Audio;
using ClockStone;

#if UNITY_EDITOR
using UnityEditor;
#endif

public partial class ProjectileBase : BaseDamageable, IManagedFixedUpdateBehaviour
{
    public enum HitType {
        Bullet = 10,
        Explosion = 20,
    }

    public enum DamageTarget {
        Damageable = 10,
        Player = 20,
        DamageableAndPlayer = Damageable | Player
    }

    public class ProjectileHit {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public BaseDamageable damageable;

        public BaseDamageable Damageable { 
            get { 
                if (!Utility.EqualsUnityNull(collider)) {
                    damageable = collider.GetComponent<BaseDamageable>();
                    if (Utility.EqualsUnityNull(damageable)) {
                        damageable = collider.GetComponentInParent<BaseDamageable>();
                    }
                    if (Utility.EqualsUnityNull(damageable)) { 
                        damageable = collider.GetComponentInChildren<BaseDamageable>();
                    }
                }

                return damageable; 
            }

            set {
                damageable = value;
            } 
        }

        public void SetHit(RaycastHit hit) {
            this.collider = hit.collider;
            this.point = hit.point;
            this.normal = hit.normal;
        }

        public void ClearHit() {
            collider = null;
            point = Vector3.zero;
            normal = Vector3.zero;
        }

        public bool HitPlayer() {
            var isPlayerController = !Utility.EqualsUnityNull(collider) && !Utility.EqualsUnityNull(collider.attachedRigidbody) && collider.attachedRigidbody.CompareTag(Tags.Player);
            if (!isPlayerController)
                isPlayerController = !Utility.EqualsUnityNull(collider) && collider.CompareTag(Tags.Player);

            return isPlayerController;
        }

        public override string ToString() {
            return collider + " " + point + " " + normal + " " + damageable;
        }
    }

    public class RayCastDistanceComparer : Comparer<RaycastHit>
    {
        public override int Compare(RaycastHit x, RaycastHit y) {
            return x.distance.CompareTo(y.distance);
        }
    }

    //
    // Properties
    //

    [Header("Projectile")]
    public HitType _hitType = HitType.Bullet;
    public DamageTarget _damageTarget = DamageTarget.DamageableAndPlayer;
    public DamageTarget _initialDamageTarget = DamageTarget.DamageableAndPlayer;
    public bool destroysOtherProjectiles = false;

    [Tooltip("This is used for the boss's projectiles. It allows them to destroy damageables that can otherwise not be destroyed, like for example by the player.")]
    public bool destroysManualBreakables = false;
    public bool canBeParryedByPlayerProjectile = false;
    public bool ignoreBombHits = false;

    public float _lifetime = 1f;
    public float _currentLifetime = 1f;
    public bool fromMimic;
    public int _explosionDamage = 0;
    public int _explosionDamageOverride = -1;
    public float _explosionRadius = 0;
    public int _breakableDamageOverride = -1;
    public LayerMask _explosionLayerMask;
    public LayerMask _collisionLayerMask;
    public LayerMask _projectileLayerMask;

    [Header("Movement")]
    public float _collisionRadiusWorld = 50.0f;
    public float _collisionRadiusDamageable = 3.0f;
    public int _maxBounces = 0;
    public int _numBounces = 0;
    public Collider[] _overlapSphereColliderHits;
    public Collider[] _ignoreColliders;
    public Vector3 _velocity;
    public Vector3 _initialVelocity;
    public float _gravity = 0;
    public float _drag = 0;
    public float _bounceDrag = 0;
    public bool _explosionPushesPlayer = false;
    public float _explosionPlayerForceMax = 0;
    public Transform _projectileModelHolder;
    public Vector3 _spawnCameraOffset;
    public Vector3 _visualOffset = Vector3.up * 250f;
    public const float VISUAL_OFFSET_DECAY_TIME = 0.25f;
    public float _visualOffsetTimer = 0;
    public TrailRenderer[] _trailRenderers;
    public Rigidbody _r;
    public SphereCollider _c;

    public Vector3 _initialPosition;

    [HideInInspector]
    public bool _freezeMovement;
    public bool _isAlive;
    // Used to tell if the shot has been slowed down due to it hitting something
    public bool _isInHitDecayMode;

    public float _lifetimeTimer;
    public int _bulletId;

    public float LifetimeTimer { get { return _lifetimeTimer; } }
    public float LifeProgress { get { return _lifetimeTimer / _lifetime; } }

    //
    // Core
    //
    public int ExplosionDamage { get { return _explosionDamage; } }
    public Vector3 Velocity { get { return _velocity; } set { _velocity = value; } }

    public float VisualOffsetTimer { get { return _visualOffsetTimer; } }

    public const float PLAYER_JUMP_DIRECTION_MIN_DOT_PRODUCT = -0.8f;
    public const float PLAYER_BUMP_DIRECTION_MIN_DOT_PRODUCT = 0f;
    public const float PLAYER_HORIZONTAL_MODIFIER = 0.55f;
    public const float PROJECTILE_HIT_LIFETIME = 0.25f;
    public const float PROJECTILE_HIT_PLAYER_LIFETIME = PROJECTILE_HIT_LIFETIME * 5.0f;

    public string _ambientSFX;
    public AudioObject _ambientAudioObject;
    public bool _setup = false;
    public bool IsProjectileAlive { get { return _isAlive; } }

    public ProjectileWeapon _parentProjectileWeapon;

    public Rigidbody _Rigidbody { get { return _r; } }
    public SphereCollider ProjectileCollider { get { return _c; } }

    public bool hitDamageable = false;

    public Ray r;
    public RaycastHit hit;
    public RaycastHit[] sphereCastResults;
    public static readonly RayCastDistanceComparer rayCastDistanceComparer = new RayCastDistanceComparer();
    public ProjectileHit projectileHit;

    public void SetId(int id) { this._bulletId = id; }
    public int GetId() { return _bulletId; }

    public void OnReset() {
        _damageTarget = _initialDamageTarget;
        _currentLifetime = _lifetime;
    }

    public override void Setup() {
        base.Setup();

        _currentLifetime = _lifetime;
        OnReset();

        if (_visualOffsetTimer == 0) {
            _visualOffset = Vector3.zero;
        }
        else {
            _visualOffsetTimer = VISUAL_OFFSET_DECAY_TIME;
        }
    }

    public virtual void OnFixedUpdate(float fixedDeltaTime) {
        if (_isAlive == false)
            return;

        var previousPosition = _r.position;
        UpdateProjectile(fixedDeltaTime);
        var currentPosition = _r.position;
        var directionDelta = currentPosition - previousPosition;
        var magnitude = directionDelta.magnitude;

        if (magnitude > 0) {
            Utility.EnableColliderIfNeeded(_c);
            var ray = new Ray(previousPosition, directionDelta / magnitude);

            hit = new RaycastHit();
            var hitSomething = false;
            if (hitDamageable == false)
                hitSomething = Physics.Raycast(ray, out hit, magnitude, _collisionLayerMask);

            ProjectileHit projectileHit = null;
            if (hitSomething) {
                projectileHit = new ProjectileHit();
                projectileHit.SetHit(hit);
                // Check if we still hit something before collide, because OnCollide might make us miss
                hitSomething &= OnCollide(projectileHit, false);

                // To avoid tunneling effects cast again outside the geo
                if (hitSomething && hitDamageable == false) {
                    var currentPos = hit.point + (ray.direction * 0.1f);
                    hitSomething = Physics.Raycast(new Ray(currentPos, ray.direction), out hit, magnitude, _collisionLayerMask);

                    if (hitSomething)
                        OnCollide(projectileHit, true);
                }
            }

            if (hitSomething == false) {
                if (hitDamageable) {
                    sphereCastResults = Physics.SphereCastAll(ray, _collisionRadiusDamageable, magnitude, _projectileLayerMask);
                }
                else {
                    sphereCastResults = Physics.SphereCastAll(ray, _collisionRadiusWorld, magnitude, _collisionLayerMask | _projectileLayerMask);
                }

                if (sphereCastResults.Length > 0) {
                    System.Array.Sort(sphereCastResults, rayCastDistanceComparer);

                    foreach (var sphereHit in sphereCastResults) {
                        if (Utility.EqualsUnityNull(sphereHit.collider))
                            continue;

                        var isInIngoreColliders = false;
                        if (_ignoreColliders != null) {
                            var colObj = sphereHit.collider.gameObject;
                            foreach (var ignoreCollider in _ignoreColliders) {
                                if (Utility.EqualsUnityNull(ignoreCollider))
                                    continue;
                                
                                if (colObj == ignoreCollider.gameObject) {
                                    isInIngoreColliders = true;
                                    break;
                                }
                            }
                        }

                        if (isInIngoreColliders == true)
                            continue;

                        // If our velocity is 0, but we're hitting something,
                        // we're probably just bad at math, and are shaking against geo and not recoiling off of it.
                        if (_velocity.magnitude <= 0 && _hitType == HitType.Bullet) {
                            _velocity = (currentPosition - previousPosition) * 100.0f;
                        }

                        RaycastHit bestHit;
                        if (hitDamageable) {
                            bestHit = sphereHit;
                            hitSomething = true;
                        }
                        else {
                            if (Physics.Raycast(new Ray(previousPosition, directionDelta / magnitude), out RaycastHit edgeHit, magnitude * 3.0f, _collisionLayerMask)) {
                                bestHit = edgeHit;
                            }
                            else {
                                bestHit = sphereHit;
                            }
                        }

                        projectileHit = new ProjectileHit();
                        projectileHit.SetHit(bestHit);
                        // Check if we still hit something before collide, because OnCollide might make us miss
                        hitSomething &= OnCollide(projectileHit, false);

                        // To avoid tunneling effects cast again outside the geo
                        if (hitSomething) {
                            RaycastHit newBestHit;
                            if (hitDamageable) {
                                newBestHit = bestHit;
                            }
                            else {
                                var currentPos = bestHit.point + (ray.direction * 0.1f);
                                _r.position = currentPos;
                                if (Physics.Raycast(new Ray(currentPos, ray.direction), out RaycastHit edgeHit, magnitude * 3.0f, _collisionLayerMask)) {
                                    newBestHit = edgeHit;
    
                                } else {
                                    newBestHit = bestHit;
                                }
                            }

                            projectileHit = new ProjectileHit();
                            projectileHit.SetHit(newBestHit);
                            hitSomething = OnCollide(projectileHit, true);
                        }

                        break;
                    }
                }
            }
        }
    }

    public virtual void UpdateTime(float deltaTime) {
        if (!IsProjectileAlive)
            return;

        _lifetimeTimer += deltaTime;

        if (_lifetimeTimer >= _currentLifetime) { 
            OnEndLifetime();
        }
    }

    public virtual void UpdateProjectileVelocity() {
        if (_drag > 0) {
            if (_isInHitDecayMode == false)
                _velocity -= _velocity.normalized * _drag * Time.fixedDeltaTime;
            else
                _velocity -= _velocity.normalized * _bounceDrag * Time.fixedDeltaTime;
        }

        _velocity.y -= _gravity * Time.fixedDeltaTime;
    }

    public virtual void UpdateProjectile(float deltaTime) {
        if (!IsProjectileAlive) return;

        UpdateProjectileVelocity();

        if (_freezeMovement == false && _r)
            _r.position += _velocity * deltaTime;
    }

    public override void OnEnable() {
        _c.isTrigger = false;
        _c.enabled = false;

        _lifetimeTimer = 0;

        if (_damageTarget == DamageTarget.Player)
            Utility.IgnoreCollision(_c, PlayerInput.instance.player.capsuleCollider);

        _isAlive = true;

        if (!string.IsNullOrEmpty(_ambientSFX))
            _ambientAudioObject = Audio.PlayClipAttached(_ambientSFX, gameObject);

        hitDamageable = false;

        Utility.SetLayerRecursively(gameObject, Layers.GetIngameLayer());
        _r.isKinematic = false;

        base.OnEnable();
    }

    public override void OnDisable() {
        Utility.EnableColliderIfNeeded(_c);

        if (_damageTarget == DamageTarget.Player)
            Utility.IgnoreCollision(_c, PlayerInput.instance.player.capsuleCollider, false);

        if (_isAlive && !string.IsNullOrEmpty(_ambientSFX)) {
            if (_ambientAudioObject != null)
                _ambientAudioObject.Stop();
        }

        _isAlive = false;

        base.OnDisable();
    }

    public virtual void OnEndLifetime() {
        _currentLifetime = _lifetime;

        Die();
        if (_hitType == HitType.Explosion)
            OnExplode(projectileHit);
    }

    public virtual bool OnCollide(ProjectileHit hit, bool testDamageable) {
        bool hitSomething = false;
        if (hit.collider) {
            var isPlayerController = hit.HitPlayer();
            if (isPlayerController == false && (((_collisionLayerMask.value & 1 << hit.collider.gameObject.layer) > 0)
                || ((_projectileLayerMask.value & 1 << hit.collider.gameObject.layer) > 0))) {
                OnProjectileHit(hit);
            }
            else if (IsProjectileAlive) {
                if ((_damageTarget == DamageTarget.Player) == isPlayerController) {
                    BaseDamageable damageable = hit.Damageable;
                    isPlayerController = testDamageable == true && damageable == null && isPlayerController;

                    var id = PlayerInput.instance.player.capsuleCollider.GetInstanceID();
                    if (!Utility.EqualsUnityNull(PlayerInput.instance.player.characterController)) { 
                        id = PlayerInput.instance.player.characterController.GetInstanceID();
                    }

                    var isPlayerCharacterController = isPlayerController && hit.collider.GetInstanceID() == id;

                    if (isPlayerCharacterController == false && ((_collisionLayerMask.value & 1 << hit.collider.gameObject.layer) > 0)
                        || ((_projectileLayerMask.value & 1 << hit.collider.gameObject.layer) > 0)) {
                        OnProjectileHit(hit);
                    }
                    else if ((damageable != null || isPlayerController)) {
                        if (isPlayerController) {
                            UpdateProjectileVelocity();
                            Vector3 projection = _velocity - (Vector3.Project(_velocity, Vector3.up));
                            var horizontalDirection = _velocity - projection;
                            if (horizontalDirection.y > 0)
                                horizontalDirection.y = 0;

                            horizontalDirection *= PLAYER_HORIZONTAL_MODIFIER;
                            PlayerInput.instance.FreefallToGrounded();
                            PlayerInput.instance.player.controller.characterController.Move(horizontalDirection * Time.fixedDeltaTime);
                        }
                        else if (_hitType == HitType.Explosion) {
                            bool precalculateFalloff = true;

                            Collider[] results = new Collider[64];
                            int numResults = Physics.OverlapSphereNonAlloc(transform.position, _explosionRadius, results, _explosionLayerMask);

                            float dmg;
                            if (_explosionDamageOverride == -1) {
                                Damage d = new Damage();
                                d._fromObject = fromMimic ? DataMapper.mimic : gameObject;
                                d._point = transform.position;
                                d._normal = Vector3.down;
                                d._damage = _explosionDamage;

                                d._protection = Protection.none;
                                d._protectionVulnerable = true;
                                d._noOcclusion = false;

                                d._direction = Vector3.up;
                                d._directionRandomness = 0;

                                d._sender = transform;
                                d._projectile = this;

                                d._damageSource = DamageSource.Explosion;

                                dmg = d.ExplosionDamageAmountCalculation(d, this.transform.position,_explosionRadius,precalculateFalloff);
                            } else {
                                dmg = _explosionDamageOverride;
                            }

                            for (int i = 0; i < numResults; ++i) {
                                Collider coll = results[i];

                                if (coll == null)
                                    continue;

                                BaseDamageable dmgable = Utility.GetDamageable(coll);

                                if (dmgable == null)
                                    continue;

                                Damage areaDamage = new Damage();

                                areaDamage._fromObject = fromMimic ? DataMapper.mimic : gameObject;
                                areaDamage._point = transform.position;
                                areaDamage._normal = Vector3.down;
                                
                                areaDamage._damage = Mathf.RoundToInt(dmg);

                                areaDamage._protection = Protection.none;
                                areaDamage._protectionVulnerable = true;
                                areaDamage._noOcclusion = false;
                                
                                areaDamage._direction = Vector3.up;
                                areaDamage._directionRandomness = 0;

                                areaDamage._sender = transform;
                                areaDamage._projectile = this;

                                areaDamage._damageSource = DamageSource.Explosion;
                                
                                bool impact = Utility.IsMoving(coll.transform);

                                dmg = areaDamage.ExplosionDamageAmountCalculation(areaDamage, this.transform.position, _explosionRadius, precalculateFalloff);

                                areaDamage._damage = Mathf.RoundToInt(dmg);

                                if (dmgable is Breakable) {
                                    if (!dmgable.GetIsInvincible() && (dmgable as Breakable).GetIsInvincibleForExplosion() == false) {
                                        if (impact) {
                                            dmgable.SetBreakDamageAmount(areaDamage._damage);
                                        } else {
                                            if (Mathf.RoundToInt(dmg) >= 170) {
                                                if (GetIsInvincible() || fromMimic) {
                                                    areaDamage._damage = 170;
                                                }
                                            } else {
                                                areaDamage._damage = Mathf.RoundToInt(dmg);
                                            }

                                            if (!((dmgable as Breakable)._contolledByProjectile && Mathf.RoundToInt(dmg) < 0 && GetIsInvincible())) {
                                                dmgable.Damage(areaDamage);
                                            }
                                        }

                                    }
                                }
                                else if (_damageTarget == DamageTarget.Player) {

                                } else if (!(dmgable is DreadBombBoss)) {
                                    dmgable.Damage(areaDamage);
                                }

                                if (_damageTarget == DamageTarget.Player &&  dmgable is Breakable || dmgable is PoiseBreakable || dmgable is AbilityCycle) {
                                    if (!dmgable.GetIsInvincible()) {
                                        Transform t = PlayerInput.instance.player.GetScaleTransform();
                                        if (Vector3.Distance(t.position, dmgable.transform.position) <= _explosionRadius)
                                            PlayerInput.instance.GetCameraController().TriggerShake(CameraController.ShakeType.SizeEffect, 1f, precalculateFalloff);
                                    }
                                }
                            }


                        }

                        var damage = new Damage();
                        damage._fromObject = gameObject;

                        if (_damageTarget == DamageTarget.DamageableAndPlayer) {
                            var isDamageableValid = damageable != null;
                            if (isPlayerController) {
                                if (!_explosionPushesPlayer)
                                    isDamageableValid = true;
                            }
                            else {
                                var isImpact = Utility.IsMoving(hit.collider.transform);
                                if (isImpact)
                                    damage._damage = Mathf.RoundToInt(_velocity.magnitude * 0.001f);
                            }

                            if (isDamageableValid) {
                                damage._destructiveProjectile = destroysManualBreakables;

                                // Explosions hit both the player and the damageables so they always push the player
                                _explosionPushesPlayer = true;
                            }
                        }

                        if (_hitType == HitType.Explosion) {
                            damage._fromObject = fromMimic ? DataMapper.mimic : gameObject;
                            damage._point = transform.position;
                            damage._normal = Vector3.down;
                            
                            damage._damage = 0;

                            if (damageable is Breakable || damageable == null) {
                                damage._damage = _explosionDamage;
                            }

                            if (_breakableDamageOverride != -1) {
                                if (damageable is Breakable || damageable == null) {
                                    damage._damage = _breakableDamageOverride;
                                }
                            }

                            damage._protection = Protection.none;
                            damage._protectionVulnerable = true;
                            damage._noOcclusion = false;

                            damage._direction = Vector3.up;
                            damage._directionRandomness = 0;

                            damage._sender = transform;
                            damage._projectile = this;

                            damage._damageSource = DamageSource.Explosion;
                        }
                        else {
                            damage._point = hit.point;
                            damage._normal = hit.normal;

                            damage._damage = _explosionDamage;

                            damage._direction = _velocity;
                            damage._directionRandomness = 0.1f;
                            damage._protection = Protection.none;
                            damage._protectionVulnerable = true;
                            damage._noOcclusion = false;

                            damage._sender = transform;
                            damage._projectile = this;
                        }

                        if (isPlayerController || damageable != null) {
                            hitSomething = true;

                            if (isPlayerController)
                            {
                                if (_explosionPushesPlayer)
                                    OnExplode(projectileHit);

                                damage._damageSource = DamageSource.Projectile;
                                PlayerInput.instance.player.Damage(damage);

                                if (_hitType == HitType.Explosion) {
                                    _velocity.y = 0;
                                    var forceModifier = 1.0f - Mathf.Clamp((_velocity - Vector3.down * PlayerMovement.instance.playerGravity * Time.fixedDeltaTime).magnitude, 0.0f, 40.0f) / 40.0f;
                                    _velocity *= forceModifier * forceModifier * forceModifier * forceModifier;
                                    if (_explosionPushesPlayer)
                                    {
                                        if (Physics.Raycast(PlayerInput.instance.player.transform.position + Vector3.up, Vector3.down, out RaycastHit raycastHit, 3f, Layers.defaultMask))
                                        {
                                            PlayerInput.instance.player.Pushback(Vector3.up * 20, false);
                                        }
                                        else
                                        {
                                            PlayerInput.instance.player.Pushback(Vector3.Lerp(Shapes.Direction(PlayerInput.instance.player.transform.position, transform.position).normalized, Vector3.up, 0.4f) * _explosionPlayerForceMax * forceModifier, false);
                                        }
                                    }
                                }

                                if (damage._from != null && damage._from.transform.name.Contains("Arrow"))
                                OnProjectileHit(hit);
                            }
                            else
                                damageable.Damage(damage);
                        }
                    }
                }
            }
        }

        return hitSomething;
    }

    //
    // Parry
    //
    public bool _parryed;
    public float _ParryReflectMinDotProduct = -0.8f;

    public bool Parryed { get { return _parryed; } }

    public virtual void OnParry(Vector3 direction, float speedMod, int damageMultiplier)
    {

    }

    public bool GetWasParryed() {
        return _parryed;
    }

    public void Reverse(float speedMod) {
        Vector3 direction;
        direction = -_velocity.normalized;
        this.Redirect(direction, speedMod);
        _parryed = true;
        _initialDamageTarget = DamageTarget.Damageable;
        _damageTarget = DamageTarget.Damageable;
        _freezeMovement = false;
    }

    public void Redirect(Vector3 direction, float speedMod) {
        var speed = _velocity.magnitude;
        _velocity.x = direction.x * speed * speedMod;
        _velocity.y = direction.y * speed * speedMod;
        _velocity.z = direction.z * speed * speedMod;
    }

    public void Reflect(ProjectileHit hit, float drag)
    {
        _velocity = -2 * (Vector3.Dot(_velocity.normalized, hit.normal) * hit.normal) + _velocity.normalized;
        _velocity = _velocity.normalized * drag;
        _parryed = true;
        _initialDamageTarget = DamageTarget.Damageable;
        _damageTarget = DamageTarget.Damageable;
    }

    public virtual void OnProjectileHit(ProjectileHit hit) {
        OnExplode(hit);
        OnBulletHit(hit);
    }

    public virtual void OnBulletHit (ProjectileHit hit) {
        AfterHitBehavior(hit);
    }
    
    public void ForceVisualOffsetAmount(float t) {
        Vector3 realOffset = _visualOffset;

        _visualOffsetTimer = Mathf.Clamp(_visualOffsetTimer, 0f, VISUAL_OFFSET_DECAY_TIME);
        _visualOffset = Vector3.Lerp(Vector3.zero, realOffset, t);

        _visualOffsetTimer /= VISUAL_OFFSET_DECAY_TIME;
    }

    public void SetVisualOffsetAmount(float t) {
        _visualOffsetTimer = VISUAL_OFFSET_DECAY_TIME * t;
    }

    public virtual void AfterHitBehavior(ProjectileHit hit) {
        if (_freezeMovement == true)
            return;

        _velocity.x = 0.0f;
        _velocity.y = 0.0f;
        _velocity.z = 0.0f;
        _freezeMovement = true;
    }

    public virtual void OnExplode(ProjectileHit hit) {
        if (_hitType != HitType.Explosion)
            return;

        var isPlayerController = hit != null && hit.HitPlayer();
        Vector3 start;
        if (_hitType == HitType.Bullet)
        {
            if (isPlayerController)
            {
                UpdateProjectileVelocity();
                start = _initialPosition - _velocity.normalized * (_explosionRadius * 0.5f);
            }
            else {
                start = hit.point - _velocity.normalized * 1.0f;
            }
        }
        else {
            start = this._initialPosition;
        }

        var numResults = Physics.OverlapSphereNonAlloc(start, _explosionRadius, _overlapSphereColliderHits, _explosionLayerMask);
        Explode(_overlapSphereColliderHits, start, _explosionRadius, _explosionDamage, _explosionLayerMask, _damageTarget, gameObject, false);

    }

    public override void Die(DamageSource damageSource = DamageSource.Unknown) {
        if (_hitType == HitType.Bullet)
            transform.localScale = Vector3.one * 0.5f;

        if (_isAlive)
        {
            ExplodeFX();

            if (_hitType == HitType.Bullet)
                transform.localScale = Vector3.one * 2.0f;

            if (!string.IsNullOrEmpty(_ambientSFX))
            {
                if (_ambientAudioObject != null)
                    _ambientAudioObject.onFinish = (AudioObject obj) => { Audio.Destroy(obj); };
            }

            _isAlive = false;
        }

        if (_hitType == HitType.Bullet)
            EnviroCracks.commitNextCombineRequest = true;
    }

    public virtual void ExplodeFX() {
    }

    //
    // Managed behaviour
    //
    public virtual void SetNewTemporaryLifetime(float newLifetime, bool resetCurrentTimer) {
        _currentLifetime = newLifetime;
        if (resetCurrentTimer)
            _lifetimeTimer = 0;
    }

    public virtual void OnSpawn(Vector3 origin, Vector3 forward) {
        Utility.SetLayerRecursively(gameObject, Layers.GetIngameLayer());
        _r.isKinematic = false;

        fromMimic = DataMapper.IsObjectMimic(gameObject);

        if (!_setup) {
            _Rigidbody.position = origin;
        }

        _r.isKinematic = false;
        _r.position = origin;

        _Rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        _Rigidbody.constraints = belowDamageHeight ? RigidbodyConstraints.None : RigidbodyConstraints.FreezePositionY;

        _r.rotation = Quaternion.identity;
        transform.rotation = Quaternion.identity;

        if (canBeParryedByPlayerProjectile == true) {
            PlayerAbilityShield playerShield = (PlayerAbilityShield)ReferenceHolder.GetAbility(ReferenceHolder.Ability.ShieldAttack);
            _ParryReflectMinDotProduct = playerShield.ReflectMinDotProduct;
        } else {
            _ParryReflectMinDotProduct = -0.8f;
        }
        var parried = GetWasParryed();

        _lifetimeTimer = 0;
        _isAlive = true;

        _initialPosition = origin;
        Redirect(forward, 1);
        _initialVelocity = _velocity;

        _isInHitDecayMode = false;

        if (_freezeMovement == true && !parried) {
            OnReset();
        }

        _freezeMovement = false;

        if (hitDamageable) {
            gameObject.SetLayerRecursively(Layers.ignoreRaycastMask, (s) => !s.CompareTag(Tags.Damageable));
            _c.isTrigger = true;
        } else {
            gameObject.SetLayerRecursively(Layers.kill);
            _c.isTrigger = false;
        }

        _c.enabled = true;
    }

    //
    // Managed behaviour
    //
    public virtual void OnDespawn() {
        _r.isKinematic = true;
        Utility.EnableColliderIfNeeded(_c);

        if (transform.parent != null) {
            transform.parent = null;
        }
    }

    public void SetCollidersToIgnore(Collider[] newCollidersToIgnore) {
        _ignoreColliders = newCollidersToIgnore;
    }

    public override void DrawGizmosSelected() {
#if UNITY_EDITOR
        Handles.Label(transform.position + Vector3.up, "mem: " + System.GC.GetTotalMemory(false) + " > " + _lifetimeTimer + " < " + _lifetime);
#endif
    }

    public override void OnHitBomb(Vector3 hitDirection, int damage) {
        if (ignoreBombHits)
            return;

        var origPos = _r.position;
        ProjectileHit hit = new ProjectileHit();
        hit.normal = hitDirection;
        hit.point = origPos - hitDirection * 0.1f;
        hit.collider = _c;

        if (_hitType == HitType.Explosion) {
            if (hitDamageable) {
                OnCollide(hit, true);
            } else {
                OnProjectileHit(hit);
                OnCollide(hit, false);
            }
        }
        else if (destroysManualBreakables) {
            OnProjectileHit(hit);
            OnCollide(hit, false);
            if (_damageTarget == DamageTarget.Damageable) {
                _velocity *= 0.1f;
            }
        }
    }

    public static ProjectileBase CreateProjectile(string path, Vector3 origin, Vector3 forward, ProjectileWeapon parentWeapon) {
        var obj = Resources.Load<GameObject>(path);
        return CreateProjectile(obj, origin, forward, parentWeapon);
    }

    public static ProjectileBase CreateProjectile(GameObject prefab, Vector3 origin, Vector3 forward, ProjectileWeapon parentWeapon) {
        Vector3 position = origin;
        GameObject projectileObject = GameObject.Instantiate(prefab);
        ProjectileBase projectileBase = projectileObject.GetComponent<ProjectileBase>();
        projectileBase._parentProjectileWeapon = parentWeapon;
        projectileBase.OnSpawn(position, forward);

        return projectileBase;
    }

    public static void ExplodePlayer(Vector3 origin, float radius, float force) {
        Vector3 forceVector = origin - PlayerInput.instance.player.transform.position;

        var t = 1.0f - Mathf.Clamp01(forceVector.magnitude / (radius * 2.0f));

        var invMagnitude = 1.0f / forceVector.magnitude;
        if (forceVector.magnitude <= 0) {
            forceVector = Vector3.up;
            invMagnitude = 1.0f;
        }

        PlayerInput.instance.player.Pushback(forceVector * invMagnitude * force * t, false);
    }

    public static void Explode(Collider[] _colliderHits, Vector3 origin, float radius, int damage, LayerMask _explosionLayerMask, DamageTarget _damageTarget, GameObject originObject, bool bombHit = true) {
        bool precalculateFalloff = true;
        bool impact;

        Collider[] results = new Collider[64];
        int numResults = Physics.OverlapSphereNonAlloc(origin, radius, results, _explosionLayerMask);
        
        float dmg;
        Damage d = new Damage();
        d._fromObject = originObject;
        d._point = origin;
        d._normal = Vector3.down;
        d._damage = 0;

        d._protection = Protection.none;
        d._protectionVulnerable = true;
        d._noOcclusion = false;
        
        d._direction = Vector3.up;
        d._directionRandomness = 0;

        d._damageSource = DamageSource.Explosion;

        dmg = d.ExplosionDamageAmountCalculation(d, origin, radius, precalculateFalloff);

        if (dmg > Mathf.Abs(damage))
            damage = Mathf.RoundToInt(dmg);

        for (int i = 0; i < numResults; ++i) {
            var coll = results[i];
            
            if (coll == null)
                continue;

            var dmgable = Utility.GetDamageable(coll);

            if (dmgable == null) {
                if (_damageTarget  == DamageTarget.Player) {
                    if ((Utility.EqualsUnityNull(coll.attachedRigidbody) || !coll.attachedRigidbody.CompareTag(Tags.Player)) && !coll.CompareTag(Tags.Player)) {
                        continue;
                    }
                } else {
                    continue;
                }
            }
            
            var result = new Damage();
            
            result._fromObject = originObject;
            result._point = origin;
            result._normal = Vector3.down;
            result._damage = damage;

            result._protection = Protection.none;
            result._protectionVulnerable = true;
            result._noOcclusion = false;
            
            result._direction = Vector3.up;
            result._directionRandomness = 0;

            result._sender = coll.transform;

            result._damageSource = DamageSource.Explosion;

            impact = Utility.IsMoving(coll.transform);

            dmg = result.ExplosionDamageAmountCalculation(result, origin, radius, precalculateFalloff);

            result._damage = Mathf.RoundToInt(dmg);

            if (dmgable  is Breakable) {
                if (!dmgable.GetIsInvincible() && (dmgable as Breakable).GetIsInvincibleForExplosion() == false) {
                    if (impact) {
                        dmgable.SetBreakDamageAmount(result._damage);
                    } else {
                        if (Mathf.RoundToInt(result._damage) >= 170) {
                            result._damage = 170;
                        } else {
                            result._damage = Mathf.RoundToInt(dmg);
                        }

                        if (!((dmgable as Breakable)._contolledByProjectile && Mathf.RoundToInt(dmg) < 0 && dmgable.GetIsInvincible())) {
                            dmgable.Damage(result);
                        }
                    }
                }
            } else {
                if (_damageTarget == DamageTarget.Player) {
                    if (bombHit && GameplayData.ExplosionHurtsPlayer(damage) == false) {
                        if (coll.GetComponent<PlayerCharacter>()) {
                            continue;
                        }
                        
                        if (coll.attachedRigidbody) {
                            if (coll.attachedRigidbody.CompareTag(Tags.Player)) {
                                continue;
                            }
                        }
                    }

                    ExplodePlayer(origin, radius, Mathf.Min(damage / 500, 200.0f));
                    result._damageSource = DamageSource.Projectile;
                    PlayerInput.instance.player.Damage(result);
                } else if (!(dmgable is DreadBombBoss)) {
                    dmgable.Damage(result);
                }
            }
            
            if (_damageTarget  == DamageTarget.DamageableAndPlayer || _damageTarget == DamageTarget.Player && dmgable is Breakable || dmgable is PoiseBreakable || dmgable is AbilityCycle) {
                if (!dmgable.GetIsInvincible()) {
                    var t = PlayerInput.instance.player.GetScaleTransform();

                    if (Vector3.Distance(t.position, dmgable.transform.position) <= radius && !bombHit)
                        PlayerInput.instance.GetCameraController().TriggerShake(CameraController.ShakeType.SizeEffect, 1f, precalculateFalloff);
                }
            }
        }
    }
}
