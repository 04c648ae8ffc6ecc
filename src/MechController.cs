/*
 * Drives the player character. It switches between human, AD1M and mech movement modes, keeps
 * separate human and mech health, fires the equipped card as hitscan rays, and runs each card's
 * discard ability. Update is the per-frame hub: it ticks the invincibility, shot and stomp timers,
 * fires while the left button is held, and on right-button release spends hand slot 0 through
 * UseDiscardAbility, the stored discardAction and a fresh draw. Firing is gated by shared state
 * (shotTimer, _waitToStopFiring, _isWeaponReloading) that FireCard, ReloadWeapon and the
 * mouse-release checks in Update set and clear. Start registers the controller with RM and
 * allocates the cast buffers before Setup builds the deck and ends on a card-draw reload.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;

public class MechController : MonoBehaviour
{

    /// <summary>
    /// Read by OnHit, SetHealth, Die and DoConsumable to choose between human and mech health.
    /// SetMode also updates drifter gravity and the camera; a direct assignment, as in Setup,
    /// leaves them unchanged.
    /// </summary>
    public PlayerMode currentMode;

    public PlayerCamera playerCamera;
    public FirstPersonDrifter drifter;
    
    // Human/AD1M mode
    public int deckIndex = 0;
    public PlayerCardDeck deck;
    public int maxHumanHealth;
    /// <summary>
    /// Lowered by OnHit in the human and AD1M modes, where zero or below means death. Write it
    /// through SetHumanHealth so the UI is told; nothing here caps it at maxHumanHealth.
    /// </summary>
    public int currentHumanHealth;
    
    // Mech mode
    public int maxHealth;
    /// <summary>
    /// Mech health, written through SetHealth while in a mech mode. OnHit resets regenTimer to
    /// delayBeforeRegen before lowering it, and MechDie restores it to maxHealth.
    /// </summary>
    public int currentHealth;
    public float regenSpeed;
    public float delayBeforeRegen;
    public float regenTimer;
    public float regen;
    public float regenMax = 100.0f;

    public ClockStone.AudioObject AudioBoostLoop {
        get {
            return this.audioBoostLoop;
        }
    }

    public float maxBoost;
    /// <summary>
    /// Filled to maxBoost by Setup, FillBoost and the Multifruit consumable. BoostUp and
    /// OnHitBooster add fractions of maxBoost, and neither limits the total.
    /// </summary>
    public float currentBoost;
    public float boostConsumptionSpeed;
    public float boostRecoverySpeed;
    public float bonusBoostCheckDistance;
    public bool recoverBoostOnEnemyHit;
    /// <summary>
    /// A fraction of maxBoost, not a percentage: 0.2 with maxBoost 100 adds 20 boost per enemy hit
    /// in OnHitBooster.
    /// </summary>
    public float boostRecoveryOnHitPercent;
    
    // Mech Controls
    public GameObject mechObject;
    public float mechEnterDistance;
    public bool hasBeenInsideMechOnce = false;
    public bool shuffleWeapons;

    public MuzzleFlashController muzzleFlashController;
    
    public TargetAssist m_targetAssist;
    
    public ClockStone.AudioObject audioBoostLoop;

    public PlayerCardData cardAbilityFreeze;
    public PlayerCardData cardAbilityKickback;

    public PlayerCardData.PassiveAbility currentPassiveAbility;

    public const float KILL_PLANE_HEIGHT = -10;

    public float passiveLowGravityValue;

    public ParticleSystem doubleJumpParticles;
    public ParticleSystem kickbackParticles;
    public ParticleSystem fireballParticles;
    public ParticleSystem fireballTrailParticles;

    public ResurrectionPortal resurrectionPortal;

    public float hoverVelocity;

    #region GameState

    /// <summary>
    /// Set true in Start. Update returns at once while it is false, which halts timers, firing and
    /// discards together.
    /// </summary>
    public bool _isAlive;
    public bool Alive { get { return _isAlive; } }

    /// <summary>
    /// Because this is false, the clip-size checks in GetCanPickupAmmo and OnCollectAmmo never run,
    /// so ammo pickups are neither refused nor trimmed.
    /// </summary>
    public const bool AMMO_RESPECTS_CLIP_SIZE = false;
    public float invincibilityTime;
    public float knockoutInvincibilityTime;
    /// <summary>
    /// Counted down in Update. isInvincible is cleared on the first frame the timer is found at or
    /// below zero, so protection lasts invincibilityTime plus up to one frame.
    /// </summary>
    public float invincibilityTimer;
    public bool isInvincible;

    public float hitStunTime;

    public bool _autoBoost;
    public float _autoBoostEndTime;
    public float _autoBoostTimer;

    /// <summary>
    /// Fraction of the fireball still left, 1 at the start and falling toward 0, written each frame
    /// by FireballRoutine.
    /// </summary>
    public float _fireballT;
    public bool _fireballMode;
    /// <summary>
    /// Handle of the latest FireballRoutine, kept so OnCollectAmmo can stop it before starting a
    /// fresh one.
    /// </summary>
    public Coroutine _fireballRoutine;

    #endregion
    #region Gun

    public bool _isBoosting;

    public float weaponReloadTimer;


    /// <summary>
    /// Set to the card's fireRate on each accepted shot and counted down in Update. FireCard
    /// refuses to shoot while it is above zero, and DoPierceAbility zeroes it to shoot at once.
    /// </summary>
    public float shotTimer;

    public bool _bufferShot;
    public const float BUFFER_SHOT_THRESHOLD = 0.25f;

    /// <summary>
    /// Blocks held-button firing until the left button is released. FireCard sets it from
    /// requiresMouseRelease and forces it true for cards without autoFire. Update clears it on
    /// release, and ReloadWeapon waits for it before counting down.
    /// </summary>
    public bool _waitToStopFiring;
    /// <summary>
    /// The same release gate, set through LevelStartWaitToStopFiring. Update clears it once the
    /// left button is up.
    /// </summary>
    public bool _levelStartLevelStartWaitToStopFiring;

    public bool _shotOnDown;

    /// <summary>
    /// Cleared by Update once the right button is up. While it is set, UpdateCards keeps pushing
    /// the equipped card to the UI, and OnPlayerOutOfCards reloads without waiting for release.
    /// </summary>
    public bool _swappedCard;

    #endregion
    #region Ability Properties

    // Generic
    public float abilityJumpVelocity;
    public float abilityFlapVelocity;
    public float abilityKickbackVelocity;

    // Area Dash
    public float abilityDashTime;
    public float abilityDashSpeed;
    public float abilityDashEndVelocity;

    // Fireball
    public float abilityFireballTime;
    public float abilityFireballSpeed;
    /// <summary>
    /// x scales downward vertical speed and y scales upward vertical speed in
    /// FireballAbilityRoutine.
    /// </summary>
    public Vector2 abilityFireballVelocityYMultiplier;
    /// <summary>
    /// Remaining fireball seconds, shared by two routines. FireballRoutine sets and lowers it;
    /// FireballAbilityRoutine keeps steering the player while it is above zero.
    /// </summary>
    public float fireballTime;
    public float abilityFireballEndVelocity;

    // Shield Bash
    public float abilityShieldBashSpeed;
    public float abilityShieldBashTime;
    public float abilityShieldBashEndVelocity;


    // Discard
    public PlayerCardData.DiscardAbility m_lastDiscardAbility;
    /// <summary>
    /// Deferred removal of the card just used, built by UseDiscardAbility. Whichever caller runs it
    /// (Update or DoCardPickup) sets it back to null, so the removal happens once.
    /// </summary>
    public Action discardAction;
    
    #endregion

    #region Rapture Systems

    /// <summary>
    /// While true, OnHit ignores all damage. Die and the end of RaptureRoutine clear it.
    /// </summary>
    public bool isDoingRaptureRoutine = false;
    /// <summary>
    /// Enemies this many units or more from the player are left out of the rapture chain.
    /// </summary>
    public const float RAPTURE_LOD_DIST = 50;
    public Coroutine _raptureRoutine;
    /// <summary>
    /// RaptureRoutine only chains damageables whose type appears in this array.
    /// </summary>
    public BaseDamageable.DamageableType[] _rapturableDamageableTypes;

    #endregion
    #region Zipline Properties

    /// <summary>
    /// Validity of the previous GetZiplinePoint result, used to mark the call where validity flips
    /// as isNewPoint.
    /// </summary>
    public bool _lastZiplinePointWasValid;
    
    public const float ZIPLINE_MAX_DIST = 60;

    #endregion
    #region Telefrag Properties

    public BaseDamageable _lastTelefragTarget;
    public Vector3 _lastTelefragTargetCameraDirection;

    public const float TELEFRAG_TARGET_BUFFER = 0.25f;
    /// <summary>
    /// Reset to TELEFRAG_TARGET_BUFFER whenever GetTelefragTarget locks onto a different target. A
    /// repeat target counts as newTarget only once this is at or below zero.
    /// </summary>
    public float _telefragBufferTimer;
    
    /// <summary>
    /// Sixteen-slot buffer allocated in Start, so one telefrag sphere cast reports at most 16 hits.
    /// </summary>
    public RaycastHit[] telefragHits;
    /// <summary>
    /// Holds a layer index, which is compared with collider layers. FireCard and GetTelefragTarget
    /// replace a value of 69 with the index of the layer named Forcefield.
    /// </summary>
    public int forcefieldLayerMask;
    public const float TELEFRAG_MAX_DIST = 500;

    #endregion
    #region Stomp Ability Properties
    
    public int _stompDamage;
    public float _stompRadius;
    public LayerMask _stompLayerMask;

    public RaycastHit[] _sphereCastHits;

    /// <summary>
    /// Counted down in Update. While it is above zero, DoStompAbility does nothing and
    /// GetIsInStompAfterglow reports true.
    /// </summary>
    public float _stompAfterglowTimer;
    public const float STOMP_AFTERGLOW_TIME = 0.4f;
    
    #endregion
    
    /// <summary>
    /// True while a ReloadWeapon countdown runs, and Update does not fire while it is set. Reloads
    /// can overlap, and the first one to finish clears it.
    /// </summary>
    public bool _isWeaponReloading;
    public Coroutine reloadRoutine;
    
    /// <summary>
    /// Incremented before each ghost-recorder fire trigger, so the first recorded shot gets id 1.
    /// </summary>
    public int _bulletId = 0;

    public bool _gotFistsCard = false;

    #region Raycasting/Hitscanning Properties

    public LayerMask weaponLayerMask;
    public LayerMask criticalHitLayerMask;
    public LayerMask ziplineLayerMask;
    public LayerMask telefragLayerMask;

    /// <summary>
    /// Length of each hitscan ray, and the distance of the ghost-recorded end point when a shot
    /// hits nothing.
    /// </summary>
    public const float HITSCAN_MAX_DIST = 60;
    public const float BULLET_OFFSET = 0.4f; // Hardcoded into the particle systems

    /// <summary>
    /// Reallocated for every burst bullet with hitCount slots, so one ray records at most hitCount
    /// hits.
    /// </summary>
    public RaycastHit[] _raycastHits;
    public BaseDamageable[] _damageableHits;
    public List<RaycastHit> _defaultHits;

    /// <summary>
    /// When false, a shot damages only the nearest damageable that passes the filters.
    /// DoPierceAbility sets it true for a single shot.
    /// </summary>
    public bool allowSwipeToHitMultipleDamageables;

    /// <summary>
    /// Passed with the damage multiplier to BulletRockController.SetReflected when a noise card
    /// hits a rock. The damage multiplier is passed only while the left button is held.
    /// </summary>
    public float parrySpeedMultiplier = 1.5f;
    public int parryDamageMultiplier = 2;

    public int _bulletsFiredThisBurst;
    /// <summary>
    /// Offset table for burst shots, rebuilt on the first bullet of every burst. Entry 0 is always
    /// zero, so the first bullet flies straight.
    /// </summary>
    public Vector3[] _bulletSpread;

    #endregion

    /// <summary>
    /// The order matters here. The hit buffers must exist before Setup or any ability casts into
    /// them, and SetMode puts the drifter on default gravity before Setup runs.
    /// </summary>
    public void Start()
    {
        if (this.resurrectionPortal == null)
            Debug.LogWarning("Resurrection Portal not initialized", gameObject);
        
        RM.mechController = this;
        RM.drifter = drifter;
        _sphereCastHits = new RaycastHit[16];
        telefragHits = new RaycastHit[16];
        SetMode(PlayerMode.MECH_GROUNDED);
        _isAlive = true;
        ForceSetup();
    }

    /// <summary>
    /// Copies the shuffle-weapons setting only when AutoSave and its settings exist; otherwise
    /// shuffleWeapons keeps its inspector value.
    /// </summary>
    public void LoadPrefs()
    {
        

        if (AutoSave.i != null && AutoSave.i.settings != null) {

            this.shuffleWeapons = AutoSave.i.settings.playerShuffleWeapons;
        }
    }


    #region Initialization

    /// <summary>
    /// Returns the coroutine handle, so a caller can yield on the whole setup, including its
    /// closing reload.
    /// </summary>
    public Coroutine ForceSetup() {
        return this.StartCoroutine(this.Setup());
    }

    /// <summary>
    /// Rebuilds health, boost and the deck and draws the opening hand. After one frame it hands the
    /// deck to the UI and blocks firing for a card-draw reload.
    /// </summary>
    public IEnumerator Setup()
    {
        currentHealth = maxHealth;
        currentBoost = maxBoost;
        // deckData is replaced only when the database and the deck at deckIndex both exist;
        // otherwise the deck keeps its serialized data.
        if (CardDatabase.Instance != null && CardDatabase.Instance.GetDeck(deckIndex) != null)
            this.deck.deckData = CardDatabase.Instance.GetDeck(deckIndex).deckData;
        this.deck.Initialize();



        // The scavenger's shotgun card goes into the discard pile only, not the draw deck. With no
        // card data, its amount argument is 0.
        if (ShotgunShellScavenger.i) {

            PlayerCardData data = ShotgunShellScavenger.i.cardDataShotgun;

            int amount = 0;
            if (data) {
                amount = data.clipSize;
            }
            PlayerCard card = new PlayerCard(data, amount, true);
            
            this.deck.discardPile.Add(card);
        }
        
        // Gives the starting deck from Depot, so that Depot doesn't need to give it
        if (StartingDeck.i)
        {
            for (int i = 0; i < StartingDeck.i.cardDatasToGive.Length; i++)
            {
                PlayerCard card;
                PlayerCardData cardData = StartingDeck.i.cardDatasToGive[i];
                // A null entry in cardDatasToGive becomes the default card, so the number of cards
                // added always equals the array length.
                if (cardData != null) {
                    card = new PlayerCard(cardData, cardData.clipSize, false);
                } else {
                    card = new PlayerCard(StartingDeck.i.defaultCardData, StartingDeck.i.defaultCardData.clipSize, false);
                }
                
                // Each starting card object is added to both the discard pile and the deck, so
                // both lists hold the same instances.
                this.deck.discardPile.Add(card);
                this.deck.deck.Add(card);
            }
        }
        
        this.deck.Shuffle();
        // Draws the opening hand of three cards after the shuffle.
        for (int i = 0; i < 3; i++)
        {
            this.deck.DrawCard();
        }

        // Waits one frame before setting up the UI cards and changing mode.
        yield return null;

        if (RM.ui)
            RM.ui.SetupUICards(this.deck);
        // Assigned directly rather than through SetMode, so drifter gravity and the camera keep
        // the settings applied in Start.
        this.currentMode = PlayerMode.HUMAN_GROUNDED;

        // Setup ends only after the 1.5-second card-draw reload, and Update will not fire during
        // it.
        yield return this.StartCoroutine(this.ReloadWeapon(ReloadType.CardDraw));

        yield break;
    }

    #endregion

    public void FillBoost()
    {
        this.currentBoost = this.maxBoost;
    }

    public bool GetIsBoosting()
    {
        return this._isBoosting;
    }

    /// <summary>
    /// Only AD1M_AIRBORNE gets vertical air control and the low-gravity value. Every other mode
    /// zeroes air vertical movement and restores default gravity. The camera is switched before
    /// currentMode is written.
    /// </summary>
    public void SetMode(PlayerMode newMode)
    {
        
        if (newMode == PlayerMode.AD1M_AIRBORNE) {

            this.drifter.airVerticalMovement = this.drifter.humanFlightVerticalMovement;
            this.drifter.gravity = this.passiveLowGravityValue;

        } else {

            this.drifter.airVerticalMovement = 0;
            this.drifter.gravity = this.drifter.defaultGravity;

        }

        this.playerCamera.SetMode(newMode);

        this.currentMode = newMode;
    }



    public bool GetHasBeenInsideMech() {
        return this.hasBeenInsideMechOnce;
    }


    public void OnKnockoutHit(Vector3 hitPoint, float force) {
        // Pushes the drifter along the unit direction from the camera toward the hit point, times
        // force. A hit straight ahead at any distance with force 10 adds a forward force of 10.
        this.drifter.AddForce((hitPoint - playerCamera.transform.position).normalized * force);
    }

    /// <summary>
    /// Hits are ignored during the rapture chain, and while invincible unless ignoreInvincibility
    /// is set. Otherwise the screen shakes, a damage indicator shows, and the health that matches
    /// the current mode is lowered.
    /// </summary>
    public void OnHit(int damage, Vector3 damageOrigin, bool ignoreInvincibility = false)
    {
        
        if (isDoingRaptureRoutine)
            return;

        if (!ignoreInvincibility && isInvincible)
            return;

        // In level rush, every accepted hit costs one rush health, whatever the damage amount.
        if (LevelRush.IsLevelRush())
            LevelRush.SetHellRushHealth(LevelRush.GetHellRushHealth() - 1);

        if (ShakeHelper.i != null)
            ShakeHelper.i.shakeAmount = 3f;

        if (RM.ui)
            RM.ui.RequestDamageIndicator(damageOrigin, damage);
        
        
        
        if (currentMode == PlayerMode.HUMAN_GROUNDED ||
            currentMode == PlayerMode.HUMAN_SLIDING ||
            currentMode == PlayerMode.HUMAN_AIRBORNE ||
            currentMode == PlayerMode.AD1M_AIRBORNE
            ) // Human/Ad1m mode
        {
           
            // Example: 2 human health and 3 damage leaves -1, which counts as death. A hit that
            // leaves health above zero grants invincibility instead.
            SetHumanHealth(currentHumanHealth - damage);
            if (currentHumanHealth <= 0)
            {
                Debug.Log("[MechController::OnHit()] Detected death when currentMode = " + this.currentMode);

                // A death in AD1M flight restarts the scene at once through Die(true); the other
                // human modes go through Die's default handling.
                if (this.currentMode == PlayerMode.AD1M_AIRBORNE) {
                    Die(true);
                } else {
                    Die();
                }
            } else
            {
                TriggerInvincibilityTimer();
            }
        }
        else if (currentMode == PlayerMode.MECH_GROUNDED ||
            currentMode == PlayerMode.MECH_AIRBORNE) // Mech mode
        {


            // Every mech hit restarts the delay before regeneration, including a fatal one.
            regenTimer = delayBeforeRegen;
            SetHealth(currentHealth - damage);
            if (currentHealth <= 0)
            {
                Debug.Log("[MechController::OnHit()] Detected death when currentMode = " + this.currentMode);
                MechDie();
            } else
            {
                TriggerInvincibilityTimer();
            }
        }
    }

    public void TriggerInvincibilityTimer()
    {
        isInvincible = true;
        invincibilityTimer = invincibilityTime;
    }
    

    public void OnPickupCard(PlayerCardData card, int overrideAmmo = -1)
    {
        DoCardPickup(card, overrideAmmo);
    }

    public void DoCardPickup(PlayerCardData card, int overrideAmmo = -1) {

        // Any pending discard is finished first, so the card being replaced leaves the hand before
        // the new card is equipped.
        if (discardAction != null)
        {
            discardAction();
            discardAction = null;
        }

        //Setting new Muzzle Flash
        muzzleFlashController.SetNewCard(card);

        // The old card's unequip hook runs before EquipCard and the new card's equip hook after
        // it, each only when that card exists.
        PlayerCardData currentEquip = this.deck.GetEquippedCardData();
        if (currentEquip)
            currentEquip.WhenUnequipped();

        if (card != null && currentEquip != null)
            CombatNotifications.i.NotifyEquip(card, currentEquip);


        // Pick up card
        this.deck.EquipCard(card);
        PlayerCardData current = this.deck.GetEquippedCardData();
        if (current)
            current.WhenEquipped();


        // Every scene component that implements IOnPlayerCardPickup receives a callback that shows
        // this card's sprite when called.
        foreach (IOnPlayerCardPickup i in FindObjectsOfType(typeof(Component)).OfType<IOnPlayerCardPickup>())
        {
            i.OnCardPickupAnimation(GetCardShowcaseCallback(card));
        }
        
        // An explicit overrideAmmo gives the 1.5-second card-draw reload; the default of -1 gives
        // the 0.5-second quick draw.
        if (overrideAmmo != -1)
            StartCoroutine(ReloadWeapon(ReloadType.CardDraw));
        else
            StartCoroutine(ReloadWeapon(ReloadType.CardQuickDraw));
    }

    /// <summary>
    /// The FullScreenIndicator is looked up when the callback runs, not when it is created, so the
    /// callback finds whatever indicator exists at that time.
    /// </summary>
    public Action GetCardShowcaseCallback(PlayerCardData data)
    {
        return () => {
            FullScreenIndicator fullScreenIndicator = FindObjectOfType<FullScreenIndicator>();
            if (fullScreenIndicator != null)
                fullScreenIndicator.ShowCardSprite(data);
        };
    }

    /// <summary>
    /// Discards the whole deck through PlayerCardDeck, including the katana only when asked, and
    /// then shows the curse notification.
    /// </summary>
    public void OnCurseDeck(bool discardKatana = false)
    {
        this.deck.DiscardAllCards(discardKatana);
        
        CombatNotifications.i.NotifyCurse();
    }

    /// <summary>
    /// Compares mech health only; human health does not affect the answer.
    /// </summary>
    public bool GetCanPickupHealth() {
        return this.currentHealth < this.maxHealth;
    }

    public bool GetCanPickupAmmo() {

        // With AMMO_RESPECTS_CLIP_SIZE false this test never runs, so the method always returns
        // true.
        if (AMMO_RESPECTS_CLIP_SIZE && this.deck.GetEquippedCard().currentAmmo == this.deck.clipSize) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Restores mech health only and zeroes regen. Unlike SetHealth, it does not send the new value
    /// to the UI.
    /// </summary>
    public void HealToMax()
    {
        currentHealth = maxHealth;
        regen = 0;
    }

    /// <summary>
    /// Routes by mode: human and AD1M modes write human health, and mech modes write mech health.
    /// Any other mode changes nothing, and no clamping is done.
    /// </summary>
    public void SetHealth(int newHealth)
    {
        if (currentMode == PlayerMode.HUMAN_GROUNDED ||
            currentMode == PlayerMode.HUMAN_SLIDING ||
            currentMode == PlayerMode.HUMAN_AIRBORNE ||
            currentMode == PlayerMode.AD1M_AIRBORNE
            ) // Human Mode
        {
            SetHumanHealth(newHealth);
        }
        else if (currentMode == PlayerMode.MECH_GROUNDED ||
        currentMode == PlayerMode.MECH_AIRBORNE) // Mech Mode
        {
            this.currentHealth = newHealth;
            if (RM.ui)
                RM.ui.SetNewHealth(currentHealth, maxHealth);
        }
    }

    public void SetHumanHealth(int newHealth)
    {
        currentHumanHealth = newHealth;
        if (RM.ui)
            RM.ui.SetNewHumanHealth(currentHumanHealth, maxHumanHealth);
    }

    /// <summary>
    /// Acts only in human and AD1M modes; a call made in a mech mode does nothing. Airborne human
    /// deaths restart the level, and other human deaths drop the player back into the mech.
    /// </summary>
    public void Die(bool restartImmediately = false, bool playRestartSound = false) {
        if (currentMode == PlayerMode.HUMAN_GROUNDED ||
            currentMode == PlayerMode.HUMAN_SLIDING ||
            currentMode == PlayerMode.HUMAN_AIRBORNE ||
            currentMode == PlayerMode.AD1M_AIRBORNE
            ) // Human mode
        {

            this.isDoingRaptureRoutine = false;
            this.drifter.ResetVerticalVelocity();
            this.drifter.ResetForces();

            // The scene restarts for HUMAN_AIRBORNE in every case, and for AD1M_AIRBORNE only with
            // restartImmediately. Grounded or sliding humans and a non-immediate AD1M death fall
            // through to the mech branch.
            if (this.currentMode == PlayerMode.HUMAN_AIRBORNE || (restartImmediately && this.currentMode == PlayerMode.AD1M_AIRBORNE)) {

                this.drifter.airVerticalMovement = this.drifter.defaultAirVerticalMovement;

                if (restartImmediately) {

                    GameplayController.instance.RestartCurrentScene(true, playRestartSound);

                    return;
                }

                // With both a camera and a resurrection portal, the restart waits for the camera
                // fall animation. Without the portal or the camera, the scene director is told of
                // the death and the restart happens at once.
                if (this.playerCamera) {

                    this.playerCamera.shouldFall = true;

                    if (resurrectionPortal != null) {

                        this.StartCoroutine(
                            this.playerCamera.CameraFallRoutine(
                                delegate
                                {
                                    Debug.Log("Should be restart" + transform.position.ToString(), this);
                                    GameplayController.instance.RestartCurrentScene();
                                }
                            )
                        );
                        
                        return;
                    }
                }


                if (GameSceneDirection.i != null) {
                    GameSceneDirection.i.OnPlayerDied();
                }

                GameplayController.instance.RestartCurrentScene();

                return;
            }
           
            
            // Back in the mech, a mech with no health left is knocked out through MechDie;
            // otherwise the player gets fresh invincibility.
            this.SetMode(PlayerMode.MECH_GROUNDED);
            
            if (this.currentHealth <= 0) {
                MechDie();
            } else {
                this.TriggerInvincibilityTimer();
            }
            
            return;
        }

        
    }

    public bool GetIsAlive() {
        return this.Alive;
    }

    /// <summary>
    /// Does not end the run. It resets the regen delay, refills mech health, and activates the AD1M
    /// knockout handler when one exists.
    /// </summary>
    public void MechDie()
    {

        regenTimer = delayBeforeRegen;
        HealToMax();

        if (OnAd1mKnockout.i != null) {
           
            OnAd1mKnockout.i.Activate();

        }

        
    }




    /// <summary>
    /// Adds the configured fraction of maxBoost only when recoverBoostOnEnemyHit is set.
    /// </summary>
    public void OnHitBooster() {
         if (recoverBoostOnEnemyHit) {
            currentBoost += maxBoost * boostRecoveryOnHitPercent;
         }
    }

    public PlayerCardData.PassiveAbility GetPassiveAbility() {

        return this.currentPassiveAbility;

    }

    public bool GetIsInFireball() {
        return this._fireballMode;
    }

    public float GetFireballT() {
        return this._fireballT;
    }


    /// <summary>
    /// Counts fireballTime down from abilityFireballTime and publishes the fraction left before
    /// each frame's subtraction. With 0.5 s total, _fireballT reads 0.6 once 0.2 s has passed. In
    /// fireball mode, an empty hand or a released left button zeroes the timer, and the loop ends
    /// at its next check.
    /// </summary>
    public IEnumerator FireballRoutine() {

        
        fireballTime = abilityFireballTime;
        while (fireballTime > 0) {

            this._fireballT = fireballTime / abilityFireballTime;
            fireballTime -= CustomTime.deltaTime;
            
            if (GetIsInFireball()) {


                if (GetCurrentHand().Count == 0) {
                    fireballTime = 0;
                } else {
                    if (playerCamera.GetCurrentCamera().leftMouseButton.wasReleasedThisFrame) {
                        fireballTime = 0;
                    }
                }
                
            }

            yield return null;
        }
       
        yield break;

    }

    /// <summary>
    /// StartCoroutine runs the routine up to its first yield immediately, so fireballTime is
    /// already refilled when this method returns.
    /// </summary>
    public void StartFireball() {
        this._fireballRoutine = StartCoroutine(FireballRoutine());
    }

    public void Update()
    {
        if (!Alive)
            return;

        // Invincibility Timer
        if (invincibilityTimer > 0)
            invincibilityTimer -= CustomTime.deltaTime;
        else
            isInvincible = false;

        if (shotTimer > 0)
            shotTimer -= CustomTime.deltaTime;

        if (_stompAfterglowTimer > 0)
            _stompAfterglowTimer -= CustomTime.deltaTime;

        if (_levelStartLevelStartWaitToStopFiring && !playerCamera.mouseButtons[PlayerMouseButton.LEFT].IsPressed())
            _levelStartLevelStartWaitToStopFiring = false;

        if (_waitToStopFiring && !playerCamera.mouseButtons[PlayerMouseButton.LEFT].IsPressed())
            _waitToStopFiring = false;

        if (_swappedCard && !playerCamera.mouseButtons[PlayerMouseButton.RIGHT].IsPressed())
            _swappedCard = false;

        // Fire the current card while the fire button is held
        if (playerCamera.mouseButtons[PlayerMouseButton.LEFT].IsPressed() && !_waitToStopFiring && !_isWeaponReloading && !_levelStartLevelStartWaitToStopFiring)
            FireCard(0);

        // Releasing the alt fire button discards the current card for its ability, and the next is drawn
        if (playerCamera.mouseButtons[PlayerMouseButton.RIGHT].wasReleasedThisFrame && deck.GetHandCount() > 0 && UseDiscardAbility(0))
        {
            // UseDiscardAbility has just set discardAction, so it is not null here. Running it
            // removes the card only if the heavy attack button was released this frame, the value
            // UseDiscardAbility(int) passes as discardOnSuccess.
            discardAction();
            discardAction = null;
            // A new card is drawn even when the used card stayed in the hand.
            deck.DrawCard();
            SetPlayerCards();
        }

        UpdateCards();
    }

    #region Boost

    /// <summary>
    /// Widens the field of view to 90 while boosting and returns it to 80 otherwise.
    /// </summary>
    public void SetBoost(bool on)
    {
        _isBoosting = on;

        playerCamera.GetCurrentCamera().SetPerspectiveFOV(on ? 90 : 80);
    }
    #endregion

    #region Visual/UI/Video Functions
    /// <summary>
    /// Marks MainUI as out of date, so the next UpdateCards call pushes the equipped card.
    /// </summary>
    public void SetPlayerCards(bool onPickup = false, PlayerCardData cardData = null)
    {

        if (!MainUI.i)
            return;
        

        MainUI.i.updated = false;
    }
    #endregion

    #region Update Functions

    public bool LevelStartWaitToStopFiring {
        get {
            return this._levelStartLevelStartWaitToStopFiring;
        }
        // Setting true also clears _isWeaponReloading, so a running reload stops blocking fire
        // even though its coroutine keeps counting. Setting false only stores the value.
        set {
            this._levelStartLevelStartWaitToStopFiring = value;

            if (value == true) {
                _isWeaponReloading = false;
                return;
            }

            
        }
    }

    /// <summary>
    /// Pushes the equipped card while MainUI is marked out of date or while a card swap is held.
    /// </summary>
    public void UpdateCards()
    {
        if (MainUI.i && (!MainUI.i.updated || _swappedCard)) {

            MainUI.i.SetEquippedCard(this.deck.GetEquippedCard());

        }
    }

    #endregion

    #region Firing Functions

    /// <summary>
    /// Uses the hand card at the given index with that card's own data. The heavy-attack release
    /// decides whether the card is removed afterwards.
    /// </summary>
    public bool UseDiscardAbility(int cardInhHandIndex) {
        
        return UseDiscardAbility(this.deck.currentHand[cardInhHandIndex].data, cardInhHandIndex, playerCamera.GetCurrentCamera().heavyAttackButton.wasReleasedThisFrame);
    }

    /// <summary>
    /// Looks up the hand card at cardInHandIndex; an out-of-range index is logged, and the method
    /// returns false having done nothing. On success it stores a discardAction for the caller to
    /// run, fires the card's discard ability, and records it for ghost playback.
    /// </summary>
    public bool UseDiscardAbility(PlayerCardData data, int cardInHandIndex, bool discardOnSuccess = true, bool useSpecialAbility = false) {
        
        PlayerCard pCard = null;
        try
        {
            pCard = this.deck.currentHand[cardInHandIndex];
        }
        catch (ArgumentOutOfRangeException e)
        {
            Debug.LogError("Error of discard probably CytaVan - MechController"+ e.Message);
        }
        
        

        if (pCard != null)
        {
            bool returnF = false;
            // Set delegate to remove player card after action is complete
            discardAction = () =>
            {
                
                if (discardOnSuccess) {
                    this.deck.currentHand.Remove(pCard);
                    SetPlayerCards();
                }
            };

            // m_lastDiscardAbility keeps the ability only when discardOnSuccess is false; normal
            // use resets it to None right after the ability runs.
            m_lastDiscardAbility = pCard.GetData().discardAbility;
            DoDiscardAbility(pCard.GetData().discardAbility);
            // The trigger code is DiscardType offset by the ability's enum value, so each ability
            // records as a distinct trigger.
            if (RM.ghostRecorder != null) RM.ghostRecorder.SaveTrigger(GhostFrame.GhostFrameTriggerType.DiscardType + (int)pCard.GetData().discardAbility);
            returnF = true;

            if (discardOnSuccess) { // Only use last ability is this is set to normal usage
                m_lastDiscardAbility = PlayerCardData.DiscardAbility.None;
            }

            return returnF;
        }

        return false;
    }

    /// <summary>
    /// Writes one new card object into index 0 of both the hand and the discard pile, so both lists
    /// must already have an entry there. The name and the saveGame flag are passed on to
    /// StartingDeck.UpdateSidearm.
    /// </summary>
    public void ChangeSidearm(string newSidearm, bool saveGame = true) {
        PlayerCard newSide = new PlayerCard(StartingDeck.i.GetSidearmData(newSidearm), 0, true);
        StartingDeck.i.UpdateSidearm(newSidearm, saveGame);
        deck.currentHand[0] = newSide;
        deck.discardPile[0] = newSide;
    }

    public PlayerCardData.DiscardAbility GetLastDiscardAbility() {
        return m_lastDiscardAbility;
    }

    /// <summary>
    /// Runs one ability. A value with no case here, such as None or Normal, does nothing.
    /// </summary>
    public void DoDiscardAbility(PlayerCardData.DiscardAbility ability) {
        switch (ability)
        {
            case PlayerCardData.DiscardAbility.Kickback:
                DoKickbackAbility();
                break;
            case PlayerCardData.DiscardAbility.Fireball:
                DoFireballAbility();
                break;
            case PlayerCardData.DiscardAbility.Stomp:
                DoStompAbility();
                break;
            case PlayerCardData.DiscardAbility.Area:
                DoAreaDamage(_stompRadius);
                break;
            case PlayerCardData.DiscardAbility.Backfire:
                DoBackfireAbility();
                break;
            case PlayerCardData.DiscardAbility.Zipline:
                DoZiplineAbility();
                break;
            case PlayerCardData.DiscardAbility.Telefrag:
                DoTelefragAbility();
                break;
            case PlayerCardData.DiscardAbility.Pierce:
                DoPierceAbility();
                break;
            case PlayerCardData.DiscardAbility.MomentumDash:
                StartCoroutine(MomentumDashRoutine());
                break;
        }
    }


   public bool GetIsDoingRaptureRoutine() { return this.isDoingRaptureRoutine; }
    /// <summary>
    /// Chains through on-screen enemies, nearest first. The camera holds on each for 0.66 s, the
    /// enemy explodes, and the player waits 0.33 s; then the camera is carried to the last enemy's
    /// position. The drifter is pinned to the camera position with its forces cleared every frame,
    /// so normal movement is suspended throughout.
    /// </summary>
    public IEnumerator RaptureRoutine() {

        if (this.playerCamera != null) {
            this.playerCamera.SetMode(PlayerMode.HUMAN_AIRBORNE);
            this.playerCamera.SetPositionInterpolationT(0);
            
            this.playerCamera.SyncPlayerToMech();
        }

        if (this.currentMode != PlayerMode.HUMAN_AIRBORNE) {
            this.SetMode(PlayerMode.HUMAN_AIRBORNE);
        }

        // Get a list of all damageables currently rendering on screen at this stage
        List<BaseDamageable> rapturableDamageables = new List<BaseDamageable>();

        // A candidate needs a rapturable type, a renderer inside the camera frustum, and a
        // distance under RAPTURE_LOD_DIST units.
        for (int i = 0; i < BaseDamageable.i.Length; i++) {
            if (TypeUtils<BaseDamageable.DamageableType>.Contains(this._rapturableDamageableTypes, BaseDamageable.i[i].damageableType) &&
                MeshUtils.IsObjectInsideCameraFrustum(BaseDamageable.i[i].gameObject.GetComponent<Renderer>()) &&
                Vector3.Distance(this.transform.position, BaseDamageable.i[i].transform.position) < MechController.RAPTURE_LOD_DIST
                ) {

                rapturableDamageables.Add(BaseDamageable.i[i]);
            }
        }

        rapturableDamageables.Sort(delegate(BaseDamageable x, BaseDamageable y) {
            return (x.transform.position - this.transform.position).magnitude.CompareTo((y.transform.position - this.transform.position).magnitude);
        });

        // With no candidates, the chain loop is skipped and the final move targets the camera's
        // own position.
        BaseDamageable closest = rapturableDamageables.Count > 0 ? rapturableDamageables[0] : null;
        Vector3 lastClosestPosition = closest != null ? closest.transform.position : this.playerCamera.GetPosition();

        bool unpausedUI = false;

        // A paused menu is closed for the sequence and reopened at the end through unpausedUI.
        if (this.playerCamera.GetCurrentCamera().GetIsPaused()) {

            unpausedUI = true;

            GameplayController.instance.PauseMenuSetPause(false);
        }

        if (this.playerCamera is FirstPersonPlayerCamera) {

            VFXOverlayHelper.i.SetVariableOverlay("RESURRECT");
            FirstPersonPlayerCamera firstFirstPersonCamera = (FirstPersonPlayerCamera) this.playerCamera;

            firstFirstPersonCamera.SetRaptureColor(true);
            
        }

        while (closest != null) {

            closest.isBiting = true;

            float time = 0.66f;
            while (time > 0) {

                time -= CustomTime.deltaTime;

                if (closest.transform != null)
                    this.playerCamera.SetCurrentPosition(closest.transform.position);
                
                this.drifter.ResetVerticalVelocity();
                this.drifter.ResetForces();
                this.drifter.SetPosition(this.playerCamera.GetPosition());

                yield return null;
            }

            closest.isBiting = false;
            closest.TriggerExplode();

            time = 0.33f;
            while (time > 0) {

                time -= CustomTime.deltaTime;
                this.drifter.ResetVerticalVelocity();
                this.drifter.ResetForces();
                this.drifter.SetPosition(this.playerCamera.GetPosition());
                
                yield return null;
            }

            // Stores the exploded enemy's position, while its transform is still available, as the
            // target of the final move.
            if (closest.transform != null)
                lastClosestPosition = closest.transform.position;

            rapturableDamageables.Remove(closest);
            // Sorts the remaining candidates again by their distance from this transform before
            // the next one is picked.
            rapturableDamageables.Sort(delegate(BaseDamageable x, BaseDamageable y) {
                return (x.transform.position - this.transform.position).magnitude.CompareTo((y.transform.position - this.transform.position).magnitude);
            });
            
            if (rapturableDamageables.Count <= 0)
                break;
               
            closest = rapturableDamageables[0];
        }

        // The final move lasts one second per 15 units of distance, clamped to 0.25–2 s: 12 units
        // gives 0.8 s, and 45 units gives 2 s.
        float moveToTime = Vector3.Distance(this.playerCamera.GetPosition(), lastClosestPosition) / 15f;
        moveToTime = Mathf.Clamp(moveToTime, 0.25f, 2f);

        while (moveToTime > 0) {

            moveToTime -= CustomTime.deltaTime;

            this.drifter.ResetVerticalVelocity();
            this.drifter.ResetForces();
            this.drifter.SetPosition(this.playerCamera.GetPosition());

            // With x = 1 - moveToTime / 2, the overlay is 0.3x + 0.1·sin(2.5x). That is about 0 at
            // moveToTime 2 and about 0.36 at 0; shorter moves start part way up this curve.
            VFXOverlayHelper.i.raptureAmount = ((1 - (moveToTime / 2f)) * 0.3f + (Mathf.Sin((1 - (moveToTime / 2f)) * 2.5f) * 0.1f));

            this.playerCamera.SetCurrentPosition(lastClosestPosition);

            yield return null;
        }

        if (this.playerCamera is FirstPersonPlayerCamera) {

            this.playerCamera.SetMode(PlayerMode.HUMAN_AIRBORNE);
            this.playerCamera.SetPositionInterpolationT(0);
            this.playerCamera.SyncPlayerToMech();


            FirstPersonPlayerCamera firstFirstPersonCamera = (FirstPersonPlayerCamera) this.playerCamera;
            
            firstFirstPersonCamera.SetRaptureColor(false);
        }

        VFXOverlayHelper.i.raptureAmount = 0;

        if (unpausedUI) {
            GameplayController.instance.PauseMenuSetPause(true);
        }

        // Clears the flag that stops OnHit from applying damage; this routine itself never sets
        // it.
        this.isDoingRaptureRoutine = false;
        yield break;
    }

    /// <summary>
    /// Casts from 0.5 units ahead of the camera along its forward axis. Hits on surfaces whose
    /// normal has a dot with up of 0.5 or more, or -0.5 or less (within 60° of straight up or
    /// down), are rejected. A valid point sits 0.75 units out from the surface; otherwise the
    /// camera's forward cast at ZIPLINE_MAX_DIST is used.
    /// </summary>
    public ZiplinePoint GetZiplinePoint() {

        ZiplinePoint point;

        // Max Distance
        Vector3 a = this.playerCamera.GetCurrentCamera().GetForwardCast(MechController.ZIPLINE_MAX_DIST);

        // Valid Normal
        Vector3 b;
        RaycastHit hit;
        if (Physics.Raycast(this.playerCamera.GetCurrentCamera().GetForwardCast(0.5f), this.playerCamera.GetCurrentCamera().transform.forward, out hit, MechController.ZIPLINE_MAX_DIST, this.ziplineLayerMask)) {
            b = hit.point;
            float dot = Vector3.Dot(hit.normal, Vector3.up);
            if (dot >= 0.5f || dot <= -0.5f) {
                b = Vector3.zero;
            }
        } else {
            b = Vector3.zero;
        }

        point.hasValidPoint = b.sqrMagnitude > 0;

        if (b.sqrMagnitude > 0)
        {
            point.point = b + hit.normal * 0.75f;
            point.distance = Vector3.Distance(this.playerCamera.GetPosition(), point.point);
            point.damageable = null;
            point.isNewPoint = false;
        }
        else
        {
            point.point = a;
            point.distance = Vector3.Distance(this.playerCamera.GetPosition(), point.point);
            point.damageable = null;
            point.isNewPoint = false;
        }
        
        // isNewPoint is true only on the call where validity differs from the previous call's.
        if (point.hasValidPoint != _lastZiplinePointWasValid) {

            _lastZiplinePointWasValid = point.hasValidPoint;
            point.isNewPoint = true;
        }
        
        return point;
    }


    public void UpdateTelefragTarget() {
        
    }

    /// <summary>
    /// Sphere-casts a radius-2 sphere up to TELEFRAG_MAX_DIST ahead. It picks the nearest
    /// damageable that has a clear line, lies before any forcefield and does not have ignoreAgro
    /// set. When nothing qualifies, it returns a target whose damageable is null.
    /// </summary>
    public TelefragTarget GetTelefragTarget() {
        
        TelefragTarget target = new TelefragTarget();

        // Look for new enemies
        for (int i = 0; i < telefragHits.Length; i++)
            telefragHits[i] = new RaycastHit();
        
        Vector3 telefragOrigin = this.playerCamera.GetCurrentCamera().GetForwardCast(0.5f);
        Physics.SphereCastNonAlloc(
            telefragOrigin,
            2,
            this.playerCamera.GetCurrentCamera().transform.forward,
            telefragHits,
            MechController.TELEFRAG_MAX_DIST,
            this.telefragLayerMask
        );

        // Sorting puts the nearest hits first, which both the forcefield break and the first-match
        // pick rely on.
        Array.Sort(telefragHits, delegate (RaycastHit x, RaycastHit y) {
            return x.distance.CompareTo(y.distance);
        });

        List<BaseDamageable> telefragDamageables = new List<BaseDamageable>();
        List<RaycastHit> orderedHits = new List<RaycastHit>();
        for (int i = 0; i < telefragHits.Length; i++)
        {
            // Skips slots the cast left empty; they keep the default distance of 0 from the
            // clearing above.
            if (telefragHits[i].distance <= 0)
                continue;
            
            if (forcefieldLayerMask == 69) {
                forcefieldLayerMask = LayerMask.NameToLayer("Forcefield");
            }

            // A forcefield hit ends the scan, so nothing farther away can be targeted.
            if (telefragHits[i].collider.gameObject.layer == forcefieldLayerMask)
            {
                break;
            }

            // Was there a clean shot?
            if (!PhysicsUtils.Raycast(telefragOrigin, telefragHits[i].point, this.telefragLayerMask)) {

                BaseDamageable damageable = telefragHits[i].collider.gameObject.GetComponentInChildren<BaseDamageable>();
                
                if (damageable != null) {
                    telefragDamageables.Add(damageable);
                    orderedHits.Add(telefragHits[i]);
                }
            }
        }

        for (int i = 0; i < telefragDamageables.Count; i++)
        {
            if (!telefragDamageables[i].ignoreAgro)
            {
                target.damageable = telefragDamageables[i];

                if (_lastTelefragTarget != null)
                {
                    target.wasPreviousTarget = target.damageable == _lastTelefragTarget;
                }

                // A target counts as new when it differs from the previous one, or when it is the
                // same one and the buffer timer has run out.
                target.newTarget = (target.damageable != _lastTelefragTarget ||_telefragBufferTimer <= 0);

                // Switching targets restarts the buffer window; staying on the same target only
                // refreshes the stored camera direction.
                if (!target.wasPreviousTarget)
                {
                    _lastTelefragTargetCameraDirection = this.playerCamera.transform.forward;
                    _telefragBufferTimer = MechController.TELEFRAG_TARGET_BUFFER;
                } else
                {
                    _lastTelefragTargetCameraDirection = this.playerCamera.transform.forward;
                }

                // Written only when a target is found, so an empty result keeps the previous
                // target for the next comparison.
                _lastTelefragTarget = target.damageable;
                
                break;
            }
        }
        
        return target;
    }

    /// <summary>
    /// Selects the reload duration in ReloadWeapon.
    /// </summary>
    public enum ReloadType
    {
        CardSwap = 0,
        CardDraw = 1,
        Shuffle = 2,
        CardQuickDraw = 3
    }
    
    public class TelefragTarget {
        public BaseDamageable damageable;
        public bool wasPreviousTarget;
        public bool newTarget;
    }

    /// <summary>
    /// GetZiplinePoint always leaves damageable null.
    /// </summary>
    public struct ZiplinePoint {
        public bool hasValidPoint;
        public Vector3 point;
        public BaseDamageable damageable;
        public float distance;
        public bool isNewPoint;
    }

    
    
    /// <summary>
    /// Applies the consumable, then triggers the DamageFlash found in the scene for every type,
    /// including types with no case.
    /// </summary>
    public void DoConsumable(PlayerCardData.ConsumableType consumableType, int optionalInt = -1, string optionalString = "")
    {
        switch (consumableType)
        {
            case PlayerCardData.ConsumableType.HealthUp:
                // Only grounded and airborne humans heal here, by optionalInt or 10 by default.
                // Sliding and AD1M modes gain no health.
                if (this.currentMode == PlayerMode.HUMAN_GROUNDED ||
                    this.currentMode == PlayerMode.HUMAN_AIRBORNE)
                {
                    if(optionalInt != -1)
                    {
                        SetHumanHealth(currentHumanHealth + optionalInt);
                    }else
                        SetHumanHealth(currentHumanHealth + 10);
                }
                else if (this.currentMode == PlayerMode.MECH_GROUNDED ||
                    this.currentMode == PlayerMode.MECH_AIRBORNE)
                {
                    // Mech healing restarts the regen delay and adds optionalInt, or 1 by default.
                    regenTimer = delayBeforeRegen;
                    if (optionalInt != -1)
                    {
                        SetHealth(currentHealth + optionalInt);
                    }
                    else
                        SetHealth(currentHealth + 1);
                }
                break;
            case PlayerCardData.ConsumableType.BoostUp:
                // Adds a quarter of maxBoost, so 25 with maxBoost 100, without limiting the total.
                currentBoost += maxBoost * 0.25f;
                break;
            case PlayerCardData.ConsumableType.Multifruit:
                regenTimer = delayBeforeRegen;
                currentBoost = maxBoost;
                // SetHealth routes by mode, so in a human mode this writes maxHealth into human
                // health.
                SetHealth(maxHealth);
                break;
            default:
                break;
        }

        DamageFlash df = FindObjectOfType<DamageFlash>();
        df.Trigger(1.0f);
    }


    /// <summary>
    /// Bottomless cards gain nothing. Otherwise the card's pickupCount is added; if reading the
    /// card data throws, 0 is added.
    /// </summary>
    public void OnCollectAmmo() {

        if (this.deck.GetEquippedCard() != null) {
            if (this.deck.GetEquippedCard().bottomless) {
                return;
            }
        }

        PlayerCard card = this.deck.GetEquippedCard();
        if (card == null) { return; }
        int add = 0;
        try
        {
            add = card.GetData().pickupCount;
        }
        catch (NullReferenceException e)
        {
            CPDebugWindow.Log("On Collect Ammo Error " + card.GetData());
        }

        card.currentAmmo += add;

        

        if (AMMO_RESPECTS_CLIP_SIZE) {
            if (card.currentAmmo >= this.deck.clipSize) {
                card.currentAmmo = this.deck.clipSize;
            }
        }

        this.SetPlayerCards();

        // An active fireball is restarted, which refills its full duration.
        if (this.GetIsInFireball()) {

            if (this._fireballRoutine != null)
                StopCoroutine(this._fireballRoutine);
            
            this.StartFireball();
        }

        // The mode is set to mech before SetHealth, so the refill goes to mech health, with its
        // regen delay restarted.
        SetMode(PlayerMode.MECH_GROUNDED);
        regenTimer = delayBeforeRegen;
        SetHealth(maxHealth);
    }

    /// <summary>
    /// Works only in HUMAN_AIRBORNE and outside the afterglow, so stomps are at least
    /// STOMP_AFTERGLOW_TIME (0.4 s) apart.
    /// </summary>
    public void DoStompAbility() {
        if (currentMode == PlayerMode.HUMAN_AIRBORNE && _stompAfterglowTimer <= 0)
        {
            // Damage ground under this mech and a radius around it
            int hits = DoAreaDamage(_stompRadius);
            
            // "Glow" after dmaging to simulate little bit of air time
            _stompAfterglowTimer = STOMP_AFTERGLOW_TIME;

            if (hits > 0)
            {
                // Reset velocity
                this.drifter.velocity = new Vector3(drifter.velocity.x, 0, drifter.velocity.z);
            }
        }
    }

    #endregion
    
    #region Ability/Discard Pile Logic

    /// <summary>
    /// Sweeps a sphere of the given radius downward for 3 units from 1 unit above this transform,
    /// against the stomp layers. Each hit collider carrying a damageable is hurt by _stompDamage
    /// from the cast origin. Returns how many damage calls were made.
    /// </summary>
    public int DoAreaDamage(float radius) {
        
        Debug.LogWarning("DoAreaDamage hit " + currentMode);
        Vector3 sCastOrigin = this.transform.position + Vector3.up * 1f;

        Debug.DrawLine(sCastOrigin, sCastOrigin + Vector3.down * 3f, Color.white, 1);
        
        for (int i = 0; i < this._sphereCastHits.Length; i++) {
                
            // Slots are marked with distance -1 so the loop below can tell which ones the cast
            // filled; at most 16 hits fit.
            this._sphereCastHits[i] = new RaycastHit();
            this._sphereCastHits[i].distance = -1;
        }


        Physics.SphereCastNonAlloc(
            sCastOrigin,
            radius, // Radius
            Vector3.down,
            this._sphereCastHits,
            3, // Max Distance
            this._stompLayerMask.value
        );

        int hitCount = 0;
        
        for (int i = 0; i < this._sphereCastHits.Length; i++) {

            if (this._sphereCastHits[i].distance == -1)
                continue;

            BaseDamageable damageable = this._sphereCastHits[i].collider.GetComponentInChildren<BaseDamageable>();

            if (damageable) {
                
                damageable.OnHurt(this._stompDamage, sCastOrigin);
                hitCount++;
            }
        }

        return hitCount;
    }

    /// <summary>
    /// Pushes the player opposite the view direction with abilityKickbackVelocity.
    /// </summary>
    public void DoKickbackAbility() {
        drifter.AddForce(-playerCamera.transform.forward * abilityKickbackVelocity);
        if (kickbackParticles != null)
            kickbackParticles.Play();
    }

    /// <summary>
    /// Goes through OnHit for one point of damage, so the rapture, invincibility and mode rules all
    /// apply.
    /// </summary>
    public void DoBackfireAbility()
    {
        // Damages player
        OnHit(1, playerCamera.transform.forward);
    }

    public void DoFireballAbility() {
        _fireballMode = true;
        if (fireballParticles != null)
            fireballParticles.Play();
        // The routine turns fireball mode off again once the timer runs out.
        StartCoroutine(FireballAbilityRoutine());
    }

    // Flies along the view for the fireball's time (or until the fire button is released), then keeps the end velocity
    public IEnumerator FireballAbilityRoutine() {
        // Must run before the loop. The started routine refills fireballTime before returning;
        // without this, the loop could see a spent timer and end at once.
        StartFireball();
        while (fireballTime > 0) {
            Vector3 v = playerCamera.transform.forward * abilityFireballSpeed;
            // Example: forward (0, 0.6, 0.8) at speed 20 gives (0, 12, 16); a y multiplier of 1.2
            // makes the climb 14.4.
            v.y *= v.y > 0 ? abilityFireballVelocityYMultiplier.y : abilityFireballVelocityYMultiplier.x;
            drifter.velocity = v;
            yield return null;
        }
        _fireballMode = false;
        drifter.velocity = playerCamera.transform.forward * abilityFireballEndVelocity;
    }

    // Pulls the player to the zipline point ahead when there is a valid one
    public void DoZiplineAbility() {
        ZiplinePoint point = GetZiplinePoint();
        if (!point.hasValidPoint)
            return;
        // Forces and velocity are cleared before moving, so the player arrives at rest.
        drifter.ResetForces();
        drifter.velocity = Vector3.zero;
        drifter.SetPosition(point.point);
    }

    // Swaps into the targeted enemy's place, killing it
    public void DoTelefragAbility() {
        TelefragTarget target = GetTelefragTarget();
        if (target.damageable == null)
            return;
        // The target's telefrag hooks bracket the teleport, and it explodes only after the player
        // is in place.
        target.damageable.OnTelefragStart();
        drifter.Teleport(target.damageable.transform.position, transform.rotation);
        target.damageable.OnTelefragEnd();
        target.damageable.TriggerExplode();
    }

    // Fires the current card once, damaging every damageable its hits reach rather than the first
    public void DoPierceAbility() {
        bool multiple = allowSwipeToHitMultipleDamageables;
        // The previous multi-hit setting is restored right after the one shot. shotTimer is zeroed
        // so the fire-rate cooldown does not refuse the shot.
        allowSwipeToHitMultipleDamageables = true;
        shotTimer = 0;
        FireCard(deck.GetCardInHand(0));
        allowSwipeToHitMultipleDamageables = multiple;
    }

    // Dashes along the view for the dash time, keeping the end velocity after
    public IEnumerator MomentumDashRoutine() {
        // Velocity is overwritten every frame for abilityDashTime seconds, so the dash follows the
        // camera as it turns.
        float time = abilityDashTime;
        while (time > 0) {
            time -= CustomTime.deltaTime;
            drifter.velocity = playerCamera.transform.forward * abilityDashSpeed;
            yield return null;
        }
        drifter.velocity = playerCamera.transform.forward * abilityDashEndVelocity;
    }

    #region Animation Ability Triggers

    /// <summary>
    /// Starts the afterglow only when none is running, so an ongoing one is not extended.
    /// </summary>
    public void ForceStompAfterglow() {
        if (_stompAfterglowTimer <= 0) {
            _stompAfterglowTimer = STOMP_AFTERGLOW_TIME;
        }
    }

    public bool GetIsInStompAfterglow() {
        return _stompAfterglowTimer > 0;
    }
    #endregion
    #endregion

    #region Shooting/Firing Functions

    /// <summary>
    /// Durations are: swap 0.7 s, draw 1.5 s, shuffle 0.66 × 2 + 1 = 2.32 s, quick draw 0.5 s. The
    /// countdown does not begin until _waitToStopFiring clears, unless dontWaitToStopFiring is set.
    /// </summary>
    public IEnumerator ReloadWeapon(ReloadType type, bool dontWaitToStopFiring = false)
    {
        float time = 0;

        switch (type)
        {
            case ReloadType.CardSwap:
                time = 0.7f;
                break;
            case ReloadType.CardDraw:
                time = 1.5f;
                break;
            case ReloadType.Shuffle:
                time = 0.66f * 2f + 1f;
                break;
            case ReloadType.CardQuickDraw:
                time = 0.5f;
                break;
        }

        // fail-safe
        while (_waitToStopFiring && !dontWaitToStopFiring)
        {
            yield return null;
        }

        // The blocking flag is raised only after the release wait has ended.
        _isWeaponReloading = true;

        while (time > 0)
        {
            time -= CustomTime.deltaTime;
            yield return null;
        }

        _isWeaponReloading = false;
        yield break;
    }

    /// <summary>
    /// Takes the card through PlayerCardDeck.DrawCard(handIndex); a null result is handled as
    /// running out of cards.
    /// </summary>
    public bool FireCard(int handIndex)
    {
        return FireCard(deck.DrawCard(handIndex));
    }

    /// <summary>
    /// A bottomless equipped card only refreshes the UI. Otherwise a card-draw reload starts on
    /// both paths, skipping the release wait while a swap is held. On the false path, slot 0 is
    /// also passed to the deck's played-card handling.
    /// </summary>
    public void OnPlayerOutOfCards() {

        if (this.deck.GetEquippedCard() != null) {
            if (this.deck.GetEquippedCard().bottomless) {
                this.SetPlayerCards();
                return;
            }
        }
         
        PlayerCardData.DiscardAbility ability = this.GetLastDiscardAbility();

        // None is promoted to Normal, so the later DoDiscardAbility call gets a concrete value.
        if (ability == PlayerCardData.DiscardAbility.None) 
            ability = PlayerCardData.DiscardAbility.Normal;

        if (this.UseDiscardAbility(this.deck.GetEquippedCardData(), -1, true, true)) {

            StartCoroutine(ReloadWeapon(ReloadType.CardDraw, _swappedCard));

            
            this.DoDiscardAbility(ability);
            return;
        } else {
        
            StartCoroutine(ReloadWeapon(ReloadType.CardDraw, _swappedCard));
        }
        
        deck.OnPlayedCard(0);
        SetPlayerCards();        
    }

    /// <summary>
    /// The fire animation and muzzle flash play first, even when the cooldown then refuses the shot
    /// and false is returned. An accepted shot sets the cooldown and fires burstCount hitscan rays.
    /// </summary>
    public bool FireCard(PlayerCard card)
    {
        if (card == null)
        {
            OnPlayerOutOfCards();
            return false;
        }

        PlayerCardData cardData = card.GetData();

        // Play animation
        if (!playerCamera.GetCurrentCamera().GetIsPaused()) {

            playerCamera.SetLeftClickAnimation();
            muzzleFlashController.Fire(cardData.muzzleFlashType);
        }

        
        if (shotTimer > 0)
        {
            return false;
        }

        // For Fist mode, point towards nearest target
        // HACK: Hardcoded Fist mode
        if ( this.playerCamera.GetType() == typeof(FirstPersonPlayerCamera) && cardData.muzzleFlashType == MuzzleFlashController.FlashType.Fist && m_targetAssist.m_damageTarget)
            playerCamera.transform.LookAt(m_targetAssist.m_damageTarget.transform);

        

        // The release requirement comes from the card here; after the burst it is forced true for
        // any card without autoFire.
        _waitToStopFiring = cardData.requiresMouseRelease;

        shotTimer = cardData.fireRate;
        for (int i = 0; i < cardData.burstCount; i++)
        {
            _bulletsFiredThisBurst = i;
            
            if (cardData.NormalHitUsesHitscan) {
                _raycastHits = new RaycastHit[cardData.hitCount];
                Vector3 bulletSpread = new Vector3(cardData.spreadHorizontal, cardData.spreadVertical)* 0.01f;
                
                Vector3 origin = playerCamera.GetCurrentCamera().GetForwardCast(BULLET_OFFSET);

                if (cardData.burstCount > 1) { // Calculate burst mode spread

                    // Built on each burst's first bullet, so every burst gets new random offsets.
                    // Example: spreadHorizontal 10 and wideSpreadFactor 2 give sideways offsets of
                    // up to 0.05 for bullets after the first.
                    if (_bulletSpread == null || i == 0) {
                        
                        // When first shooting, generate spread table for burst mode
                        _bulletSpread = new Vector3[cardData.burstCount];


                        float spreadHorizontalA = cardData.spreadHorizontal / cardData.wideSpreadFactor;
                        float spreadVerticalA = cardData.spreadVertical / cardData.wideSpreadFactor;

                        bulletSpread.x = spreadHorizontalA * 0.01f;
                        bulletSpread.y = spreadVerticalA * 0.01f;


                        for (int j = 0; j < _bulletSpread.Length; j++) {
                            if (j == 0) {
                                _bulletSpread[j] = Vector3.zero;
                                continue;
                            }

                            // Get randomized unit vector 
                            _bulletSpread[j] = RandomCircle(1f);
                            _bulletSpread[j].Scale(new Vector3(spreadHorizontalA, spreadVerticalA, 0.0f) * 0.01f);

                        }
                    }

                }

                    // Slots are reset so hits from earlier rays do not carry into this one.
                    for (int h = 0; h < _raycastHits.Length; h++) {
                        
                        _raycastHits[h] = new RaycastHit();
                        _raycastHits[h].distance = -1;
                    }
                    print("FIRING CUSTOM");

                    // The direction is the camera's forward, plus that forward's component
                    // perpendicular to the drifter's velocity, plus this bullet's spread offset in
                    // bursts.
                    Physics.RaycastNonAlloc
                    (
                        origin,
                        playerCamera.transform.forward + (
                            drifter && playerCamera.transform.forward != drifter.velocity ? Vector3.ProjectOnPlane(playerCamera.transform.forward, drifter.velocity.normalized) : Vector3.zero
                        ) + (cardData.burstCount > 1 ? _bulletSpread[i] : Vector3.zero),
                        _raycastHits,
                        MechController.HITSCAN_MAX_DIST,
                        this.weaponLayerMask
                    );
                    
                Debug.DrawLine(origin, origin + playerCamera.transform.forward, Color.red);
            }

            if (cardData.NormalHitUsesHitscan)
            {
                // Empty slots are dropped and the rest sorted nearest first, because
                // RaycastNonAlloc returns hits in no guaranteed order.
                _defaultHits = new List<RaycastHit>();

                for (int k = 0; k < _raycastHits.Length; k++)
                {
                    // Do sorting/filtering
                    if (_raycastHits[k].collider == null)
                        continue;

                    _defaultHits.Add(_raycastHits[k]);
                }

                _defaultHits.Sort(delegate (RaycastHit x, RaycastHit y) {
                    return x.distance.CompareTo(y.distance);
                });

                // Access the damageables' script for calling functions
                BaseDamageable[] _damageables = new BaseDamageable[_defaultHits.Count];

                Debug.DrawLine(playerCamera.transform.position, playerCamera.transform.position + playerCamera.GetCurrentCamera().GetForwardCast(10f), Color.blue, 1);

                // This first pass fills _damageables up to a forcefield hit. Without multi-hit it
                // also stops at the first damageable, leaving later entries null so the passes
                // below skip them.
                for (int k = 0; k < _defaultHits.Count; k++)
                {        

                    if (!_defaultHits[k].collider) continue;

                    if (forcefieldLayerMask == 69) {
                        forcefieldLayerMask = LayerMask.NameToLayer("Forcefield");
                    }
                    if (_defaultHits[k].collider.gameObject.layer == forcefieldLayerMask)
                    {
                        Debug.DrawLine(Vector3.zero, Vector3.up * 100, Color.red, 1);

                        break;
                    }

                    
                    _damageables[k] = _defaultHits[k].collider.gameObject.GetComponentInChildren<BaseDamageable>();
                    if (!_damageables[k]) continue;


                    if (!allowSwipeToHitMultipleDamageables) {
                        break;
                    }
                }

                
                // Do hit effects to offset multiple calls
                {
                    // The hit sound plays only for index 0, the nearest hit, unless multi-hit is
                    // on. The same ignoreAgro and Ad1m filters as the damage pass apply.
                    for (int k = 0; k < _defaultHits.Count; k++)
                    {
                        // Did we actually hit something
                        if (!_defaultHits[k].collider) continue;
                        if (!_damageables[k]) continue;

                        // Debug Line
                        Debug.DrawLine(playerCamera.transform.position, _defaultHits[k].point, Color.red, 1.0f);

                        if (!_damageables[k])
                            break;

                        // IgnoreAgro means the Ad1m Dog's Home Base
                        if ((int)cardData.passiveAbility < 4 && _damageables[k].ignoreAgro)
                        {
                            continue;
                        } else if (_damageables[k].ignoreAgro)
                            continue;

                        if ((_damageables[k].damageableType == BaseDamageable.DamageableType.WoodenAd1m // If you hit a WOODEN Ad1m
                                                || _damageables[k].damageableType == BaseDamageable.DamageableType.MugAd1m // or a MUG Ad1m
                                                || _damageables[k].damageableType == BaseDamageable.DamageableType.DeadAd1m // or a DEAD Ad1m
                                                || _damageables[k].damageableType == BaseDamageable.DamageableType.PlantAd1m // or a PLANT Ad1m
                                                || _damageables[k].damageableType == BaseDamageable.DamageableType.TeleporterAd1m
                                                || _damageables[k].damageableType == BaseDamageable.DamageableType.SignPostAd1m) // and you don't have the fist card
                                                && cardData.muzzleFlashType != MuzzleFlashController.FlashType.Fist)
                        {
                            continue; // take no new cards
                        }

                        if (k == 0 || allowSwipeToHitMultipleDamageables)
                        {
                            SfxPoolManager.instance.PlaySound(cardData.sfxOnHit, _defaultHits[k].point);
                        }
                    }
                }

                // Damage pass: for each damageable that passes the filters, the card's pickup and
                // hit logic run, a kill raises both kill events, and the damageable flashes.
                for (int k = 0; k < _defaultHits.Count; k++)
                {
                    // Did we actually hit something
                    if (!_defaultHits[k].collider) continue;
                    if (!_damageables[k]) continue;

                    // Debug Line
                    Debug.DrawLine(playerCamera.transform.position, _defaultHits[k].point, Color.red, 1.0f);

                    if (!_damageables[k])
                        break;


                    if (_damageables[k].direction != null)
                    {
                        // Points the damageable's direction transform along the surface normal at
                        // the hit.
                        _damageables[k].direction.forward = _defaultHits[k].normal;
                    }


                    // If noise card, this is essentially a parry
                    if (cardData.isNoise)
                    {
                        // A noise card that hits a rock projectile reflects it from the player's
                        // position; the damage multiplier is added only while the left button is
                        // held.
                        if (_damageables[k].GetComponent<BulletRockController>() != null)
                        {
                            if (this.playerCamera.GetCurrentCamera().leftMouseButton.isPressed)
                            {
                                _damageables[k].GetComponent<BulletRockController>().SetReflected(this.transform.position, this.parrySpeedMultiplier, this.parryDamageMultiplier);
                            }
                            else
                            {
                                _damageables[k].GetComponent<BulletRockController>().SetReflected(this.transform.position, this.parrySpeedMultiplier);
                            }

                        }
                    }
                    


                    // IgnoreAgro means the Ad1m Dog's Home Base
                    if ((int)cardData.passiveAbility < 4 && _damageables[k].ignoreAgro)
                    {
                        continue;
                    } else if (_damageables[k].ignoreAgro)
                        continue;

                    if ((_damageables[k].damageableType == BaseDamageable.DamageableType.WoodenAd1m // If you hit a WOODEN Ad1m
                                            || _damageables[k].damageableType == BaseDamageable.DamageableType.MugAd1m // or a MUG Ad1m
                                            || _damageables[k].damageableType == BaseDamageable.DamageableType.DeadAd1m // or a DEAD Ad1m
                                            || _damageables[k].damageableType == BaseDamageable.DamageableType.PlantAd1m // or a PLANT Ad1m
                                            || _damageables[k].damageableType == BaseDamageable.DamageableType.TeleporterAd1m
                                            || _damageables[k].damageableType == BaseDamageable.DamageableType.SignPostAd1m) // and you don't have the fist card
                                            && cardData.muzzleFlashType != MuzzleFlashController.FlashType.Fist)
                    {
                        continue; // take no new cards
                    }


                    cardData.OnPickup(this, _damageables[k]);

                    cardData.OnHitLogic(_defaultHits[k], cardData, new BaseDamageable[] {
                        _damageables[k]
                    });
                    if (!_damageables[k].GetIsAlive()) {
                        EventManager.ProcEvent(EventType.GOT_KILL);
                        EventManager.ProcEvent(EventType.KILL_CONFIRMED);
                    }
                    


                    if (cardData.explosionRadius > 0)
                    {
                        // DoAreaDamage casts from the player's own position, so the explosion
                        // radius is applied around the player, not around the hit point.
                        DoAreaDamage(cardData.explosionRadius);
                    }
                    

                    _damageables[k].DoFlash();

                    // Without multi-hit, only the first damageable that passes the filters takes
                    // damage.
                    if (!allowSwipeToHitMultipleDamageables) {
                        break;
                    }
                }
                
            }
        }

        _bufferShot = false;
        if (!cardData.autoFire)
            _waitToStopFiring = true;

        if (RM.ui)
            RM.ui.OnFireCard(card);
        // Records Swipe for fist cards, Scatter for bursts and SingleShot otherwise. The end
        // position is the nearest hit point, or the point HITSCAN_MAX_DIST ahead of the camera.
        if (RM.ghostRecorder != null) RM.ghostRecorder.SaveTrigger(GhostFrame.GhostFrameTriggerType.FiredType + (int)(cardData.muzzleFlashType == MuzzleFlashController.FlashType.Fist ? GhostBullet.GhostBulletType.Swipe : cardData.burstCount > 1 ? GhostBullet.GhostBulletType.Scatter : GhostBullet.GhostBulletType.SingleShot), ++_bulletId, cardData.NormalHitUsesHitscan && _defaultHits.Count > 0 ? _defaultHits[0].point : playerCamera.transform.position + playerCamera.transform.forward * HITSCAN_MAX_DIST);


        return true;
        
    }

    /// <summary>
    /// Returns a point at a uniformly random angle on the XY circle of the given radius, with z
    /// always 0. Radius 1 at an angle of 90° gives (0, 1, 0).
    /// </summary>
    public static Vector3 RandomCircle(float radius)
    {
        float ang = UnityEngine.Random.value * 360;
        Vector3 pos;
        pos.x = radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        pos.y = radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.z = 0;
        return pos;
    }

    /// <summary>
    /// A bottomless equipped card means false. Otherwise it checks the hand, the discard pile, the
    /// equipped card, and the held discard card when discardAmount is above 0. Any non-default card
    /// means true; the default card counts only with a Stomp, Pierce, Fireball, Kickback, Area or
    /// MomentumDash ability.
    /// </summary>
    public bool PlayerHasAbilityCard() {
        if (this.deck.GetEquippedCard() != null) {
            if (this.deck.GetEquippedCard().bottomless) {
                return false;
            }
        }
        
        List<PlayerCard> mergedDeck = new List<PlayerCard>();

        for (int i = 0; i < this.deck.currentHand.Count; i++) {
            mergedDeck.Add(this.deck.currentHand[i]);
        }

        for (int i = 0; i < this.deck.discardPile.Count; i++) {
            mergedDeck.Add(this.deck.discardPile[i]);
        }

        if (this.deck.GetEquippedCard() != null) {
            mergedDeck.Add(this.deck.GetEquippedCard());
        }

        if (this.deck.discardAmount > 0) {
            mergedDeck.Add(this.deck.discard);
        }

        if (mergedDeck.Count <= 0)
            return false;

        for (int i = 0; i < mergedDeck.Count; i++) {

            if (mergedDeck[i] == null || mergedDeck[i].data == null)
                continue;

            if (mergedDeck[i] != null && mergedDeck[i].data != null) {
                
                if (mergedDeck[i].data != StartingDeck.i.defaultCardData)
                    return true;

                switch (mergedDeck[i].data.discardAbility) {

                    case PlayerCardData.DiscardAbility.Stomp:
                    case PlayerCardData.DiscardAbility.Pierce:
                    case PlayerCardData.DiscardAbility.Fireball:
                    case PlayerCardData.DiscardAbility.Kickback:
                    case PlayerCardData.DiscardAbility.Area:
                    case PlayerCardData.DiscardAbility.MomentumDash:
                        return true;
                    
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Returns the live hand list rather than a copy, so changes made by a caller affect the deck.
    /// </summary>
    public List<PlayerCard> GetCurrentDeck() {
        return this.deck.currentHand;
    }

    public List<PlayerCard> GetCurrentHand() {
        return this.deck.currentHand;
    }

    #endregion
}
