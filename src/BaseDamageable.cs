/*
 * Gives any hittable object health, hit feedback and death handling. Enabling an instance
 * registers it with GameplayManagers and refills its health. OnUpdate keeps the health bar in step
 * when the damage counter text is off. OnHit plays a material sound, subtracts damage and starts
 * DamageDisplayRoutine, which flashes the materials through a shader property and squashes the
 * transform against the scale recorded in Start. Death goes through Die, which first calls
 * DropCard to spawn a card pickup and hand it to SpawnCardAction.
 */
using UnityEngine;
using UnityEngine.Events;
using eTouch;
using System.Collections;
using DarkMatter;

/*************************************************************/
/* This script handles all Damageable in combat.  */
/*************************************************************/

public partial class BaseDamageable : MonoBehaviour, IManagedUpdateBehaviour
{
    public enum DamageableType
    {
        Wall = 10,
        Platform = 20,
        Chest = 30,
        Vendor = 40,
        Barrel = 50,
        Decoration = 60,
        Enemy = 70,
        Projectile = 80,
        Crystal = 90,
        CrystalForcefield = 95,
        CrystalExplosive = 97,
        Barricade = 100,
        EnvironmentPortal = 110,
        Forcefield = 120,
        BREAKABLE = 130,
        Sevenster = 140,
        WoodenAd1m = 150,
        MugAd1m = 160,
        DeadAd1m = 170,
        PlantAd1m = 180,
        TeleporterAd1m = 190,
        SignPostAd1m = 200,
    }
    /// <summary>
    /// Set per object. FindBreakablePlatform only accepts a hit whose type is Platform.
    /// </summary>
    public DamageableType _damageableType;

    public enum DamageSource
    {
        Unknown,
        Dash,
        Bomb,
        Trigger,
        Damageable,
        Pilebunker,
        Explosion,
        Internal,
        Projectile,
        Respawn,
        TelefragWeapon,
    }

    /// <summary>
    /// Chooses the family of hit sound names that GetHitSFXByType builds. None yields an empty
    /// name, so no hit sound plays.
    /// </summary>
    public enum HitSFXCategory
    {
        None = 0,
        Demon = 10,
        Concrete = 20,
        Wood = 30,
        Glass = 40,
        Metal = 50,
        Forcefield = 60,
    }

    public int maxHealth;
    public int currentHealth;
    /// <summary>
    /// Recorded in Start and used as the base for every squash, so repeated hits don't compound the
    /// scale.
    /// </summary>
    public Vector3 _startScale;

    [Header("Damage FX")]
    public bool flashOnHit = true;
    public bool scaleOnHit = true;
    public bool useReloadShaderProperty = false;
    [SerializeField] public bool showHealthBar = true;
    public bool displayDamageCounterText = true;
    public float healthBarHeight = 100;
    public string onHitSFX = null;
    public HitSFXCategory onHitSFXType = HitSFXCategory.Concrete;
    public ProgressBar _healthBar;
    public bool _hasHealthBar;
    public PlayerCardData dropsCard;
    public event System.Action OnDestroyed;
    public CardPickup _droppedCard;
    public System.Action dropsCardCollectAction;

    public const float FLASH_TIME = 0.4f;
    /// <summary>
    /// Multiplied per axis with _startScale, so (1.1, 0.9, 1.1) widens and flattens the object when
    /// a hit lands.
    /// </summary>
    public Vector3 SQUASH_SCALE = new Vector3(1.1f, 0.9f, 1.1f);
    public const float SQUASH_TIME = 0.4f;

    public const float DEATH_SCALE_TIME = 0.3f;
    /// <summary>
    /// DieAnimation adds up to this many units to each axis of the scale over DEATH_SCALE_TIME.
    /// </summary>
    public const float DEATH_SCALE_AMOUNT = 3;
    public bool _isDead = false;
    public const float FIND_BREAKABLE_PLATFORM_RAYCAST_DISTANCE = 4.0f;
    /// <summary>
    /// Cached by FindBreakablePlatform and kept when a later raycast finds nothing.
    /// </summary>
    public BaseDamageable _breakablePlatform;
    public Collider _collider;
    public Renderer[] _renderers;
    public Material[] _materials;
    /// <summary>
    /// Shader property IDs filled once by the static constructor at the end of the class.
    /// </summary>
    public static int shaderIDDissolve;
    public static int shaderIDFlash;
    public static int shaderIDReload;
    public static int shaderIDVendAmount;
    public Coroutine _playingCoroutine;
    public Coroutine squashEase;
    /// <summary>
    /// Non-null while a damage display runs, so DoDamageDisplayRoutine won't start a second one.
    /// </summary>
    public IEnumerator damageRoutine;
    public System.Action<CardPickup> SpawnCardAction;
    public string _dieSFX;

    public int CurrentHealth
    {
        get
        {
            return currentHealth;
        }
        set
        {
            currentHealth = value;
        }
    }

    /// <summary>
    /// Setting this also shows or hides the bar's GameObject when a bar exists.
    /// </summary>
    public bool ShowHealthBar
    {
        get
        {
            return showHealthBar;
        }
        set
        {
            showHealthBar = value;

            if (_healthBar != null)
            {
                _healthBar.gameObject.SetActive(showHealthBar);
            }
        }
    }

    public string HitSFX
    {
        get
        {
            return GetHitSFXByType(onHitSFXType);
        }
    }

    public ProgressBar HealthBar
    {
        get
        {
            return _healthBar;
        }
    }

    /// <summary>
    /// Always true, so OnHit takes its sound from onHitSFXType via HitSFX.
    /// </summary>
    public bool OverrideOnHitSFX
    {
        get
        {
            return true;
        }
    }

    public CardPickup GetDroppedCard()
    {
        return _droppedCard;
    }

    public Collider _Collider
    {
        get
        {
            var col = GetComponent<Collider>();
            return col;
        }
    }

    /// <summary>
    /// Collects every child renderer on first call and reuses the array afterwards.
    /// </summary>
    public virtual Renderer[] GetRenderers()
    {
        if (_renderers == null)
        {
            _renderers = GetComponentsInChildren<Renderer>();
        }
        return _renderers;
    }

    /// <summary>
    /// Takes the materials of the first child renderer only and caches them. Unity's
    /// Renderer.materials returns per-renderer instances, so flashing one object leaves others that
    /// share the material unchanged.
    /// </summary>
    public virtual Material[] GetMaterials()
    {
        if (_materials == null)
        {
            _materials = GetComponentInChildren<Renderer>().materials;
        }
        return _materials;
    }

    public void Start()
    {
        _startScale = transform.localScale;
    }
    public DamageableType GetDamageableType()
    {
        return _damageableType;
    }

    public virtual void Setup()
    {
        if (_healthBar)
        {
            _healthBar.UpdateValues(currentHealth, maxHealth);
        }
    }

    /// <summary>
    /// Refilling health and clearing _isDead here lets an object that was only deactivated, as
    /// projectiles are in Die, come back at full health.
    /// </summary>
    public virtual void OnEnable()
    {
        GameplayManagers.RegisterBaseDamageable(this);
        currentHealth = maxHealth;
        _isDead = false;
    }

    /// <summary>
    /// The health bar is destroyed rather than hidden. After re-enabling, Unity's null check treats
    /// the destroyed bar as missing.
    /// </summary>
    public virtual void OnDisable()
    {
        GameplayManagers.UnregisterBaseDamageable(this);
        if (damageRoutine != null || squashEase != null)
        {
            damageRoutine = null;
            squashEase = null;
            transform.localScale = _startScale;
            if (flashOnHit)
            {
                SetMaterialPropertyFloat(shaderIDFlash, 0);
            }
        }
        if (_healthBar)
        {
            Destroy(_healthBar.gameObject);
        }
    }

    /// <summary>
    /// Casts up to FIND_BREAKABLE_PLATFORM_RAYCAST_DISTANCE along the ray GameHelper builds from
    /// the position, offset by 35% of the collider depth. The hit is kept only if it is a Platform
    /// damageable.
    /// </summary>
    public virtual BaseDamageable FindBreakablePlatform()
    {
        RaycastHit hitInfo = new RaycastHit();
        var ray = GameHelper.Get3Dfrom2DPosition(transform.position, _Collider.bounds.size.z * 0.35f);

        Physics.Raycast(ray, out hitInfo, FIND_BREAKABLE_PLATFORM_RAYCAST_DISTANCE);
        if (hitInfo.collider != null)
        {
            var floor = hitInfo.collider.GetComponent<BaseDamageable>();
            if (floor != null && floor.GetDamageableType() == BaseDamageable.DamageableType.Platform)
            {
                _breakablePlatform = floor;
            }
        }
        return _breakablePlatform;
    }

    public void SetReloadShaderFXAmount(float amount)
    {
        if (useReloadShaderProperty)
        {
            SetMaterialPropertyFloat(shaderIDReload, amount);
        }
    }

    public BreakablePlatform GetBreakablePlatform()
    {
        return _breakablePlatform != null ? _breakablePlatform.GetComponent<BreakablePlatform>() : null;
    }

    /// <summary>
    /// Per-frame callback. The bar is refreshed from health only when the damage counter text is
    /// off.
    /// </summary>
    public virtual void OnUpdate(float deltaTime)
    {
        if (!displayDamageCounterText)
        {
            if (_healthBar != null)
            {
                UpdateHealthBar();
            }
        }
    }

    public virtual void UpdateHealthBar()
    {
        _healthBar.UpdateValues(currentHealth, maxHealth);
    }

    public void SetNewHealth(int newMaxHealth, int newCurrentHealth)
    {
        maxHealth = newMaxHealth;
        currentHealth = newCurrentHealth;
    }

    /// <summary>
    /// Starts at the collider center and sets z from its y plus 110% of the depth. For example,
    /// center y 2 and depth 1 give z = 3.1.
    /// </summary>
    public Vector3 GetHealthBarPosition()
    {
        Vector3 position = _collider.bounds.center;
        position.z = position.y + (_collider.bounds.size.z * 1.1f);
        return position;
    }

    /// <summary>
    /// Only one display runs at a time. An inactive object can't start coroutines, so it is
    /// skipped.
    /// </summary>
    public void DoDamageDisplayRoutine()
    {
        if (damageRoutine == null && gameObject.activeInHierarchy)
        {
            damageRoutine = DamageDisplayRoutine();
            StartCoroutine(damageRoutine);
        }
    }

    public virtual Vector3 GetSquashScale()
    {
        return SQUASH_SCALE;
    }

    /// <summary>
    /// The flash amount falls linearly from near 1 to 0 over FLASH_TIME; 0.1 s in, it is (0.4 -
    /// 0.1) / 0.4 = 0.75. While the loop runs, each frame stops the previous squash ease, resets
    /// the squash and restarts the ease from the squash scale back to one.
    /// </summary>
    public System.Collections.IEnumerator DamageDisplayRoutine()
    {
        transform.localScale = Vector3.Scale(_startScale, GetSquashScale());

        var elapsed = 0.0f;
        while (elapsed < (FLASH_TIME))
        {
            elapsed += Time.deltaTime;

            if (flashOnHit)
            {
                SetMaterialPropertyFloat(shaderIDFlash, ((FLASH_TIME - elapsed) / FLASH_TIME));
            }

            if (scaleOnHit)
            {
                if (squashEase != null)
                {
                    StopCoroutine(squashEase);
                    squashEase = null;
                }
                transform.localScale = Vector3.Scale(_startScale, GetSquashScale());
                squashEase = StartCoroutine(UITransitions.EaseValue(SQUASH_TIME, GetSquashScale(), Vector3.one,
                (newScale) =>
                {
                    transform.localScale = Vector3.Scale(_startScale, newScale);
                },
                null));

            }
            yield return null;
        }

        // Writing 0 after the loop leaves the material fully unflashed, whatever value the last
        // frame wrote.
        if (flashOnHit)
        {
            SetMaterialPropertyFloat(shaderIDFlash, 0);
        }

        // Clearing the handle lets the next hit start a new display.
        damageRoutine = null;
    }

    /// <summary>
    /// Dash hits always shake the camera, but only live targets trigger slow motion. Live targets
    /// then get a hit sound, lose health and run the hit display; a hit that empties the health kills.
    /// Returns whether the object is dead.
    /// </summary>
    public virtual bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
    {
        if (damageSource == DamageSource.Dash)
        {
            GameCamera.Get().MiniShake();
            if (GetIsAlive())
            {
                PlayerTime.Get().DoSlowmo(22);
            }
        }

        if (GetIsAlive())
        {
            if (OverrideOnHitSFX)
            {
                var sfx = HitSFX;
                if (sfx != null && sfx.Length > 0)
                {
                    AudioManager.PlayAudio(sfx, false, () =>
                   {
                       if (this == null || gameObject == null || name.Contains("PopText"))
                       {
                           return;
                       }
                   });
                }
            }
            else
            {
                if (onHitSFX != null)
                {
                    AudioManager.PlayAudio(onHitSFX, false);
                }
            }
            // Health can drop below zero; nothing here clamps it.
            currentHealth -= damage;
            DoDamageDisplayRoutine();
            if (currentHealth <= 0)
            {
                Die(damageSource);
            }
        }
        return _isDead;
    }

    /// <summary>
    /// Applies the damage at the object's own position. If there is no Rigidbody, one is added with
    /// drag 3 before force is applied along hitDirection scaled by 40.
    /// </summary>
    public virtual void OnHitBomb(Vector3 hitDirection, int damage)
    {
        OnHit(transform.position, damage);

        var rb = GetComponent<Rigidbody>();
        if (rb == null)
        {
            rb = gameObject.AddComponent<Rigidbody>();
            rb.drag = 3.0f;
        }

        rb.velocity = Vector3.zero;
        rb.Sleep();
        rb.AddForce(hitDirection * 40);
    }

    public bool GetIsAlive()
    {
        return !_isDead;
    }

    /// <summary>
    /// Health is zeroed even if the object is already dead. The alive check keeps a second call
    /// from dropping another card.
    /// </summary>
    public virtual void ForceDie()
    {
        currentHealth = 0;
        if (GetIsAlive())
        {
            Die();
        }
    }

    /// <summary>
    /// Marks the object dead and drops the card before removing it. Objects with a BaseProjectile
    /// are only deactivated, so OnEnable can reset them later; everything else is destroyed.
    /// </summary>
    public virtual void Die(DamageSource damageSource = DamageSource.Unknown)
    {
        _isDead = true;
        DropCard();

        if (GetComponent<ProjectileBase>() != null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Does nothing without dropsCard. Any earlier pickup from this object is destroyed first, so
    /// at most one exists. The new pickup spawns at the collider center, gets
    /// dropsCardCollectAction for collection, and is passed to SpawnCardAction.
    /// </summary>
    public virtual void DropCard(bool autoPickup = false)
    {
        if (dropsCard != null)
        {
            LogHelper.Log("Drop card " + dropsCard.cardID);
            if (_droppedCard != null)
            {
                Destroy(_droppedCard.gameObject);
            }

            var dropSFX = "sfx_card_drop_main_4";
            AudioManager.PlayAudio(dropSFX, false);
            _droppedCard = GameplayManagers.SpawnCardPickup(dropsCard, _collider.bounds.center, false);
            _droppedCard._onPickupCollected = dropsCardCollectAction;
            _droppedCard.autoPickup = autoPickup;
            SpawnCardAction?.Invoke(_droppedCard);
        }
    }

    /// <summary>
    /// Disables the collider so no further hits land, then grows the scale linearly. Starting from
    /// (1,1,1), halfway through (t = 0.5) each axis is 2.5, ending near 4 before Die runs.
    /// </summary>
    public virtual IEnumerator DieAnimation()
    {
        _collider.enabled = false;
        var scale = transform.localScale;

        var timer = 0.0f;
        while (timer < DEATH_SCALE_TIME)
        {
            timer += Time.deltaTime;

            var t = timer / DEATH_SCALE_TIME;

            transform.localScale = scale + (Vector3.one * DEATH_SCALE_AMOUNT * t);
            yield return null;
        }

        Die();
        yield return null;
    }


    public void SetDieSFX(string newDieSFX)
    {
        _dieSFX = newDieSFX;
    }

    /// <summary>
    /// Plays the sound set by SetDieSFX; a null or empty name means silence.
    /// </summary>
    public virtual void DieSFX()
    {
        if (_dieSFX != null && _dieSFX.Length > 0)
        {
            AudioManager.PlayAudio(_dieSFX, false);
        }
    }

    public virtual void DieFX()
    {
    }

    public virtual void OnTelefragStart()
    {
    }

    public virtual void OnTelefragEnd()
    {
    }

    public virtual Enemy.Type GetEnemyType()
    {
        return Enemy.Type.NONE;
    }

    public void OnDrawGizmosSelected()
    {
        DrawGizmosSelected();
    }

    public virtual void DrawGizmosSelected()
    {

    }

    /// <summary>
    /// Material categories pick a random variant. For example, Random.value 0.63 gives (int)3.15 =
    /// 3, plus 1, so "sfx_hits_wood_4"; the suffix normally runs from 1 to 5. Unlisted values fall
    /// through to an empty name.
    /// </summary>
    public string GetHitSFXByType(HitSFXCategory newSFX)
    {
        switch (newSFX)
        {
            case HitSFXCategory.None:
                return "";

            case HitSFXCategory.Demon:
                return "sfx_Enemy_Hurt_1";

            case HitSFXCategory.Concrete:
                return "sfx_hits_concrete_" + (Mathf.Min((int)(UnityEngine.Random.value * 5), 4) + 1);

            case HitSFXCategory.Wood:
                return "sfx_hits_wood_" + (Mathf.Min((int)(UnityEngine.Random.value * 5), 4) + 1);

            case HitSFXCategory.Glass:
                return "sfx_hits_glass_" + (Mathf.Min((int)(UnityEngine.Random.value * 5), 4) + 1);

            case HitSFXCategory.Metal:
                return "sfx_hits_metal_" + (Mathf.Min((int)(UnityEngine.Random.value * 5), 4) + 1);

            case HitSFXCategory.Forcefield:
                return "sfx_hits_forcefield_" + (Mathf.Min((int)(UnityEngine.Random.value * 5), 4) + 1);

        }
        return "";
    }

    /// <summary>
    /// Sets the float on every non-null material from GetMaterials. The flash and reload effects
    /// both go through here.
    /// </summary>
    public void SetMaterialPropertyFloat(int propertyID, float value)
    {
        var materials = GetMaterials();
        if (materials != null)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                var material = materials[i];
                if (material != null)
                {
                    material.SetFloat(propertyID, value);
                }
            }
        }
    }

    /// <summary>
    /// Raises OnDestroyed for any subscribers; nothing in this class calls it.
    /// </summary>
    public void TriggerOnDestroyed()
    {
        OnDestroyed?.Invoke();
    }

    /// <summary>
    /// Runs once before the class is first used, turning shader property names into IDs so
    /// per-frame SetFloat calls avoid string lookups.
    /// </summary>
    static BaseDamageable()
    {
        BaseDamageable.shaderIDDissolve = Shader.PropertyToID("_DissolveFade");
        BaseDamageable.shaderIDFlash = Shader.PropertyToID("_FlashAmount");
        BaseDamageable.shaderIDReload = Shader.PropertyToID("_ReloadFXAmount");
        BaseDamageable.shaderIDVendAmount = Shader.PropertyToID("_TransitionAmount");
    }
}
