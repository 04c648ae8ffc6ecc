// Jobs "fight with cards" and "move": a small level as its scene would hold it (the player with its
// controller, camera and card parts on a floor, an enemy ahead, a card pickup, triggers); frames run
// with the inputs pressed.
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerInLevelTests : EngineTest
{
    MechController mech;
    BaseDamageable enemy;

    /// <summary>
    /// Instantiates a copy of the loaded pistol card, so that setting discardAbility here, or later
    /// through a card in hand, leaves the shared asset returned by Resources.Load unchanged for
    /// other tests.
    /// </summary>
    static PlayerCardData Card(PlayerCardData.DiscardAbility ability)
    {
        PlayerCardData card = Object.Instantiate(Resources.Load<PlayerCardData>("Cards/CARD_PISTOL"));
        card.discardAbility = ability;
        return card;
    }

    // The player stands on the floor at the origin (or floats at a height with no floor and no
    // gravity), facing the enemy 10 ahead.
    void BuildLevel(PlayerCardData card, float height = 0, System.Action extra = null)
    {
        // Everything in the callback is created in one build step; extra runs last, after mech and
        // enemy are assigned, so a test's extra setup can read and change them.
        EngineLoop.Build(() =>
        {
            StartingDeck starting = new GameObject("StartingDeck").AddComponent<StartingDeck>();
            // Four copies of the one card make the starting hand; the tests count against this
            // four, for example three left after a card is used up.
            starting.cardDatasToGive = new[] { card, card, card, card };
            starting.defaultCardData = card;
            new GameObject("SfxPool").AddComponent<SfxPoolManager>();
            new GameObject("CombatNotifications").AddComponent<CombatNotifications>();
            new GameObject("GameplayController").AddComponent<GameplayController>();

            GameObject player = new GameObject("Player");
            // The player's transform sits 1 above the floor's top face at y 0, so height 0 stands
            // on the floor and height 2 puts it at y 3.
            player.transform.position = new Vector3(0, 1 + height, 0);
            mech = player.AddComponent<MechController>();
            mech.drifter = player.AddComponent<FirstPersonDrifter>();
            mech.drifter.controller = player.AddComponent<CharacterController>();
            mech.drifter.rb = player.AddComponent<Rigidbody>();
            mech.playerCamera = new GameObject("PlayerCamera").AddComponent<PlayerCamera>();
            mech.playerCamera.transform.SetParent(player.transform, false);
            mech.muzzleFlashController = player.AddComponent<MuzzleFlashController>();
            // ~0 sets every bit, so weapon traces and the stomp check see all layers.
            mech.weaponLayerMask = mech._stompLayerMask = ~0;
            // Only layer 9 is set, which matches the enemy's layer set further down, so the
            // telefrag can find that enemy.
            mech.telefragLayerMask = 1 << 9;
            mech.forcefieldLayerMask = 69;
            mech.abilityKickbackVelocity = 20;
            mech._stompDamage = 30;
            mech._stompRadius = 2;
            mech.maxHumanHealth = mech.currentHumanHealth = 3;
            // With height above 0 there is no floor and gravity is 0, so the player hangs in the
            // air and stays airborne for the airborne-only abilities.
            if (height > 0)
                mech.drifter.defaultGravity = 0;
            else
                new GameObject("Floor").AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

            GameObject e = new GameObject("Enemy");
            e.transform.position = new Vector3(0, 1, 10);
            e.layer = 9;
            e.AddComponent<BoxCollider>();
            enemy = e.AddComponent<BaseDamageable>();
            enemy.maxHealth = 100;
            if (extra != null) extra();
        });
        // A box 1 high centred at y -0.5 puts its top face at y 0; the null-conditional call skips
        // this in airborne levels, which have no Floor.
        GameObject.Find("Floor")?.transform.SetPositionAndRotation(new Vector3(0, -0.5f, 0), Quaternion.identity);
        // 120 frames let the level start up and the player settle into its grounded or airborne
        // mode before a test acts.
        EngineLoop.Frames(120);
    }

    /// <summary>
    /// The right button is held for one frame and released on the next, so both its press and its
    /// release are seen; the tests use this to trigger the card's discard ability.
    /// </summary>
    void AltFire()
    {
        InputDriver.Press("<Mouse>/rightButton");
        EngineLoop.Frame();
        InputDriver.Release("<Mouse>/rightButton");
        EngineLoop.Frame();
    }

    [Fact]
    public void KickbackPushesThePlayerBackAndUsesUpTheCard()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.Kickback), 2);
        PlayerCard first = mech.deck.GetCardInHand(0);
        AltFire();
        EngineLoop.Frame();
        // The player faces +z toward the enemy, so backward is -z; with a kickback of 20, the
        // check allows some loss of speed by the time it is read.
        Assert.True(mech.drifter.velocity.z < -15);
        // The used card leaves the hand and does not go to the discard pile either, so three of
        // the four cards remain.
        Assert.DoesNotContain(first, mech.deck.currentHand);
        Assert.DoesNotContain(first, mech.deck.discardPile);
        Assert.Equal(3, mech.deck.GetHandCount());
    }

    [Fact]
    public void StompDamagesWhatIsUnderTheAirbornePlayer()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.Stomp), 2, () =>
        {
            GameObject below = new GameObject("Below");
            below.AddComponent<BoxCollider>();
            below.transform.position = new Vector3(0, 1, 0);
            below.AddComponent<BaseDamageable>().maxHealth = 100;
        });
        Assert.Equal(PlayerMode.HUMAN_AIRBORNE, mech.currentMode);
        AltFire();
        // The block is 1 below the airborne player and inside the stomp radius of 2, so it loses
        // the stomp damage: 100 - 30 = 70. The enemy is 10 away, outside the radius, and stays at
        // 100.
        Assert.Equal(70, GameObject.Find("Below").GetComponent<BaseDamageable>().currentHealth);
        Assert.Equal(100, enemy.currentHealth);
    }

    [Fact]
    public void StompOnTheGroundDoesNothing()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.Stomp));
        Assert.Equal(PlayerMode.HUMAN_GROUNDED, mech.currentMode);
        AltFire();
        // An afterglow timer still at 0 shows the stomp never went off while grounded.
        Assert.Equal(0, mech._stompAfterglowTimer);
    }

    [Fact]
    public void TelefragSwapsIntoTheEnemyAndKillsIt()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.Telefrag));
        AltFire();
        // Unity's overloaded == reports a destroyed object as equal to null, so the enemy has been
        // killed. The player now sits at the enemy's z of 10, with precision 1 allowing a rounding
        // difference.
        Assert.True(enemy == null);
        Assert.Equal(10, mech.transform.position.z, 1);
    }

    [Fact]
    public void WalkingThroughABoostAndIntoACardPickupFillsTheBoostAndAddsTheCard()
    {
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            GameObject p = new GameObject("Pickup");
            p.transform.position = new Vector3(0, 1, 3);
            p.AddComponent<CapsuleCollider>().isTrigger = true;
            // The boost trigger at z 2 lies in front of the pickup at z 3, so walking forward
            // passes through the boost first and then reaches the card.
            p.AddComponent<CardPickup>().defaultCard = shotgun;
            GameObject boost = new GameObject("Boost");
            boost.transform.position = new Vector3(0, 1, 2);
            boost.AddComponent<BoxCollider>().isTrigger = true;
            boost.AddComponent<BoostTrigger>();
            mech.maxBoost = 5;
        });
        // The boost is emptied after the build frames, so the final value of 5 can only come from
        // the trigger filling it to maxBoost.
        mech.currentBoost = 0;
        InputDriver.Press("<Keyboard>/w");
        EngineLoop.Frames(40);
        InputDriver.Release("<Keyboard>/w");
        EngineLoop.Frame();

        Assert.True(mech.transform.position.z > 2);
        Assert.True(GameObject.Find("Pickup") == null);
        // The hand still holds four cards, with the picked-up shotgun in slot 0 and a full clip.
        Assert.Equal(4, mech.deck.GetHandCount());
        Assert.Same(shotgun, mech.deck.GetCardInHand(0).data);
        Assert.Equal(shotgun.clipSize, mech.deck.GetCardInHand(0).currentAmmo);
        Assert.Equal(5, mech.currentBoost);
    }

    // The level restarts: the scene loads again and the player of the old one is gone.
    string Restarted()
    {
        // The sceneLoaded handler records the name of the last scene loaded during the 60 frames;
        // if no load happens, null is returned and the name assertion fails.
        string loaded = null;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
        EngineLoop.Frames(60);
        // The old player's object is destroyed by the reload, and Unity's == then reports it as
        // null.
        Assert.True(mech == null);
        return loaded;
    }

    [Fact]
    public void BeingHitLowersHealthThenInvincibilityKeepsOffTheNextHit()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None));
        mech.invincibilityTime = 1;
        mech.OnHit(1, enemy.transform.position);
        // The second hit lands inside the 1 s invincibility window, so health drops only once: 3 -
        // 1 = 2.
        mech.OnHit(1, enemy.transform.position);
        Assert.Equal(2, mech.currentHumanHealth);
        // 70 frames are meant to outlast invincibilityTime of 1, so the next hit lands and takes
        // health to 1.
        EngineLoop.Frames(70);
        mech.OnHit(1, enemy.transform.position);
        Assert.Equal(1, mech.currentHumanHealth);
    }

    // An enemy shot's blast hurts the player through the player character (PlayerInput's), as it would any
    // player: in a level the hit reaches MechController, 10 * (1 - 9/10) from a blast 9 away.
    [Fact]
    public void AnEnemyBlastLowersThePlayersHealth()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            mech.tag = "Player";
            // The player object gets the Player tag and a PlayerCharacter component, and a
            // PlayerInput is pointed at that character, which is the route the blast's damage
            // takes to the player.
            new GameObject("PlayerInput").AddComponent<PlayerInput>().player = mech.gameObject.AddComponent<PlayerCharacter>();
        });
        ProjectileBase.Explode(new Collider[64], new Vector3(9, 1, 0), 10, 10, ~0, ProjectileBase.DamageTarget.Player, enemy.gameObject, false);
        Assert.Equal(2, mech.currentHumanHealth);
    }

    [Fact]
    public void AtZeroHealthInTheAirThePlayerDiesAndTheLevelRestarts()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 2);
        // A hit of 3 takes the full 3 health to 0 while the player floats airborne, at height 2.
        mech.OnHit(3, enemy.transform.position);
        Assert.Equal("Main", Restarted());
    }

    // In low-gravity flight (AD1M_AIRBORNE) the hit asks for an immediate restart, and the level restarts.
    [Fact]
    public void AtZeroHealthInLowGravityFlightTheLevelRestarts()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 2);
        // The mode is forced to low-gravity flight before the fatal hit.
        mech.SetMode(PlayerMode.AD1M_AIRBORNE);
        mech.OnHit(3, enemy.transform.position);
        Assert.Equal("Main", Restarted());
    }

    // On the ground the human's death hands over to the mech (the code's Die): a mech with no
    // health left is knocked out and healed back to full.
    [Fact]
    public void AtZeroHealthOnTheGroundTheMechTakesOverOrIsKnockedOut()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            // The knockout component counts its activations through its static instance i, which
            // is read below.
            new GameObject("Knockout").AddComponent<OnAd1mKnockout>();
            mech.maxHealth = 5;
        });
        // With the mech's health already at 0, the handover has to go through the knockout, which
        // heals the mech to its maxHealth of 5.
        mech.currentHealth = 0;
        mech.OnHit(3, enemy.transform.position);
        Assert.Equal(PlayerMode.MECH_GROUNDED, mech.currentMode);
        Assert.Equal(1, OnAd1mKnockout.i.activations);
        Assert.Equal(5, mech.currentHealth);
        Assert.True(mech != null);
    }

    // With a resurrection portal in the level the camera falls first, then the level restarts.
    [Fact]
    public void DyingInTheAirWithAPortalDropsTheCameraBeforeTheRestart()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 2, () =>
            mech.resurrectionPortal = new GameObject("Portal").AddComponent<ResurrectionPortal>());
        mech.OnHit(3, enemy.transform.position);
        EngineLoop.Frames(30);
        // The camera starts at the player's y of 3; after 30 frames it is below 2.5, and the
        // player object still exists, so no restart has happened yet.
        Assert.True(mech.playerCamera.transform.position.y < 2.5f);
        Assert.True(mech != null);
        EngineLoop.Frames(50); // most of the fall's 1.5 s
        Assert.Equal("Main", Restarted());
    }

    [Fact]
    public void FallingIntoADieTriggerRestartsTheLevel()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 2, () =>
        {
            GameObject pit = new GameObject("Pit");
            // The trigger is the default unit box at the origin, directly under the player
            // floating at y 3.
            pit.transform.position = new Vector3(0, 0, 0);
            pit.AddComponent<BoxCollider>().isTrigger = true;
            pit.AddComponent<PlayerDieTrigger>();
        });
        Assert.True(mech.transform.position.y > 2.5f);
        // Turning gravity back on drops the player, which until now was held up by zero gravity,
        // into the pit trigger.
        mech.drifter.gravity = -14;
        Assert.Equal("Main", Restarted());
    }

    [Fact]
    public void JumpingLeavesTheGroundAndGravityBringsThePlayerBack()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None));
        InputDriver.Press("<Keyboard>/space");
        // Space is held for two frames, then the player is left to rise and fall under gravity.
        EngineLoop.Frames(2);
        InputDriver.Release("<Keyboard>/space");
        EngineLoop.Frames(20);
        Assert.True(mech.transform.position.y > 1.5f);
        Assert.Equal(PlayerMode.HUMAN_AIRBORNE, mech.currentMode);
        EngineLoop.Frames(60);
        // After the fall the player is standing on the floor again, at y 1, checked to one decimal
        // place.
        Assert.Equal(1, mech.transform.position.y, 1);
        Assert.Equal(PlayerMode.HUMAN_GROUNDED, mech.currentMode);
    }

    [Fact]
    public void MouseLookTurnsThePlayerAndTiltsTheCamera()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            mech.gameObject.AddComponent<MouseLook>();
            mech.playerCamera.gameObject.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
        });
        // The asserted angles show the expected scale: 300 units of x turn the body 30° in yaw,
        // and 100 units of y pitch the camera to 350, that is -10°.
        InputDriver.MoveMouse(new Vector2(300, 100));
        EngineLoop.Frame();
        Assert.Equal(30, mech.transform.eulerAngles.y, 1);
        Assert.Equal(350, mech.playerCamera.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void TeleportingToAnIDMovesThePlayerAndGrantsItsCards()
    {
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            PlayerTeleport t = new GameObject("Teleport").AddComponent<PlayerTeleport>();
            t.transform.position = new Vector3(5, 1, -5);
            t.id = "ROOM";
            t.grantCardsOnTeleport = new[] { shotgun };
        });
        // TeleportToID is static and is called with the id set on the teleport; the player lands
        // exactly at that teleport and receives its granted card in slot 0.
        PlayerTeleport.TeleportToID("ROOM");
        Assert.Equal(new Vector3(5, 1, -5), mech.transform.position);
        Assert.Same(shotgun, mech.deck.GetCardInHand(0).data);
    }

    // The HUD as the level's scene holds it: PlayerUI with its card HUD and boss bar, the shared
    // colours, difficulty, audio and player managers, and the overlay it looks up by name.
    PlayerUI BuildHud()
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<Database_Colors>();
        managers.AddComponent<Manager_DifficultyScaling>();
        managers.AddComponent<Manager_Audio>();
        managers.AddComponent<Manager_Player>();
        managers.AddComponent<Manager_Cards>();
        new GameObject("PlayerOverlayUI").AddComponent<PlayerOverlayUI>();
        PlayerUI ui = new GameObject("PlayerUI").AddComponent<PlayerUI>();
        ui.bossUI = new GameObject("BossUI").AddComponent<BossUI>();
        ui.cardHUDUI = new GameObject("CardHUD").AddComponent<PlayerUICardHUD>();
        // Builds the hand display on the UI before any card HUD values are read.
        Boot.BuildCardHand(ui);
        // With a threshold of 1, the low-health warning shows only once health reaches 1; from 3,
        // that takes two hits.
        ui.warningLowHealthThreshold = 1;
        return ui;
    }

    [Fact]
    public void TheHudShowsAmmoHealthAndWhereAHitCameFrom()
    {
        PlayerUI ui = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () => ui = BuildHud());
        InputDriver.Press("<Mouse>/leftButton");
        EngineLoop.Frame();
        InputDriver.Release("<Mouse>/leftButton");
        // One left click fires one pistol shot, and the ammo text reads 11 afterwards.
        Assert.Equal("11", ui.cardHUDUI.textAmmo.text);

        mech.OnHit(1, new Vector3(10, 1, 0));
        Assert.False(ui.warningLowHealth.activeSelf);
        EngineLoop.Frames(2);
        // The hit came from (10,1,0), straight to the right of a player facing +z, so the
        // indicator turns to a yaw of 90.
        Assert.Equal(90, ui.damageIndicators[0].transform.eulerAngles.y, 1);
        Assert.True(ui.damageIndicators[0].activeSelf);
        mech.OnHit(1, new Vector3(10, 1, 0));
        // The second hit brings health from 2 to 1, the warning threshold, which switches the
        // warning on.
        Assert.True(ui.warningLowHealth.activeSelf);
    }

    [Fact]
    public void KillsInOneShotMakeAKillCombo()
    {
        PlayerUI ui = null;
        PlayerCardData card = Card(PlayerCardData.DiscardAbility.Pierce);
        card.hitCount = 4; // a shot's hits: a plain shot damages only the first
        BuildLevel(card, 0, () =>
        {
            ui = BuildHud();
            enemy.maxHealth = 10;
            GameObject e = new GameObject("Enemy2");
            // The second enemy stands 5 behind the first on the same line of fire, so a piercing
            // shot can reach both; each has 10 health.
            e.transform.position = new Vector3(0, 1, 15);
            e.AddComponent<BoxCollider>();
            e.AddComponent<BaseDamageable>().maxHealth = 10;
        });
        AltFire();
        Assert.True(enemy == null);
        // Both 10-health enemies die from the one alternate fire, giving 2 kills and one combo.
        Assert.Equal(2, ui._kills);
        Assert.Equal(1, ui._killCombo);
        Assert.True(ui.killConfirmOverlay.enabled);
    }

    [Fact]
    public void TargetAssistLocksOntoATargetPointInRangeAndLetsGoOutOfView()
    {
        TargetAssist assist = null;
        PlayerUI ui = null;
        TargetPoint point = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            ui = BuildHud();
            // Setting interactableLayers to ~0 makes every layer interactable for the lock-on.
            new GameObject("GameManager").AddComponent<GameManager>().interactableLayers = ~0;
            mech.gameObject.AddComponent<MouseLook>();
            assist = mech.gameObject.AddComponent<TargetAssist>();
            assist.PlayerView = mech.transform;
            GameObject near = new GameObject("Near");
            // Placed at (1,1,4), slightly right of straight ahead and well within view of the
            // player, who faces +z.
            near.transform.position = new Vector3(1, 1, 4);
            near.AddComponent<BoxCollider>();
            near.AddComponent<BaseDamageable>();
            point = near.AddComponent<TargetPoint>();
            point.agent = near.AddComponent<EnemyType>();
        });
        // The lock is already held after the build frames, with no input needed.
        Assert.Same(point, assist.GetLockedOnTarget());
        Assert.Same(point.GetComponent<BaseDamageable>(), assist.m_damageTarget);
        Assert.True(assist.m_damageTarget.isTargetedToLockOn);
        Assert.True(ui._lockOnLocked);

        // Turning the player 180° puts the target behind them; two frames are enough for the lock
        // and the HUD flag to drop.
        mech.transform.rotation = Quaternion.Euler(0, 180, 0);
        EngineLoop.Frames(2);
        Assert.Null(assist.GetLockedOnTarget());
        Assert.False(ui._lockOnLocked);
    }

    [Fact]
    public void ShootingAVendorVendsItsCardOnceUntilItIsCollected()
    {
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        CardVendor vendor = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            vendor = new GameObject("Vendor").AddComponent<CardVendor>();
            vendor.gameObject.AddComponent<BoxCollider>();
            vendor.transform.position = new Vector3(0, 1, 5);
            vendor._cardData = shotgun;
            vendor.stock = 2;
            vendor.maxHealth = 100;
            // The spawn offset is added to the vendor's position: (0,1,5) + (0,0,-2) gives the
            // asserted pickup position of (0,1,3).
            vendor._cardSpawnPosition = new Vector3(0, 0, -2);
        });
        InputDriver.Tap("<Mouse>/leftButton");
        EngineLoop.Frames(110);
        Assert.Equal("1", vendor.stockText.text);
        // Shooting the vendor takes one from its stock of 2 but leaves its health at 100.
        Assert.Equal(100, vendor.currentHealth);
        CardPickup pickup = Object.FindObjectOfType<CardPickup>();
        Assert.Equal(new Vector3(0, 1, 3), pickup.transform.position);

        InputDriver.Tap("<Mouse>/leftButton"); // the vended card waits: no vending
        EngineLoop.Frames(110);
        // While the vended card is still lying uncollected, a second shot does not vend, so the
        // stock stays at 1.
        Assert.Equal(1, vendor.stock);

        InputDriver.Press("<Keyboard>/w");
        // Twenty frames of walking forward reach the pickup at z 3; collecting it clears the
        // vendor's waiting flag.
        EngineLoop.Frames(20);
        InputDriver.Release("<Keyboard>/w");
        Assert.Same(shotgun, mech.deck.GetCardInHand(0).data);
        Assert.False(vendor._isCardSpawnedAndNotCollected);
    }

    [Fact]
    public void ADeluxeVendorDealsItsHandOnlyToAPlayerInRange()
    {
        CardVendorDeluxe vendor = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            vendor = new GameObject("Deluxe").AddComponent<CardVendorDeluxe>();
            vendor.gameObject.AddComponent<BoxCollider>();
            vendor.transform.position = new Vector3(0, 1, 5);
            // The vendor is 5 away on the same height, so a range of 4 leaves the player out of
            // reach and no cards are dealt.
            vendor.m_activationRange = 4;
        });
        InputDriver.Tap("<Mouse>/leftButton");
        EngineLoop.Frames(110);
        Assert.Empty(Object.FindObjectsOfType<CardPickup>());

        vendor.m_activationRange = 10;
        InputDriver.Tap("<Mouse>/leftButton");
        EngineLoop.Frames(110);
        Assert.Equal(3, vendor.m_numDelt);
        Assert.Equal(new[] { PlayerCard.Elevate, PlayerCard.Purify, PlayerCard.Godspeed },
            Object.FindObjectsOfType<CardPickup>().Select(p => p._currentCard.cardID).OrderBy(id => id == PlayerCard.Godspeed ? 2 : id == PlayerCard.Purify ? 1 : 0));
        // All three cards have been dealt, and the vendor's stock text reads 0.
        Assert.Equal("0", vendor.stockText.text);
    }

    [Fact]
    public void ASpawnerPutsItsCardOutOnStartOffTheGround()
    {
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        CardPickup spawned = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            CardPickupSpawner spawner = new GameObject("Spawner").AddComponent<CardPickupSpawner>();
            spawner.transform.position = new Vector3(0, 0, 3);
            spawner.card = shotgun;
            spawner.spawnOnStart = spawner.offsetHeightFromGround = true;
            // The callback hands over the pickup the spawner creates, so the test can follow that
            // pickup.
            spawner.OnSpawnCard = p => spawned = p;
        });
        // The spawner sits at y 0; offsetHeightFromGround lifts the card to GROUND_OFFSET_HEIGHT
        // while keeping its x and z.
        Assert.Equal(new Vector3(0, CardPickupSpawner.GROUND_OFFSET_HEIGHT, 3), spawned.transform.position);
        InputDriver.Press("<Keyboard>/w");
        EngineLoop.Frames(30);
        InputDriver.Release("<Keyboard>/w");
        Assert.True(spawned == null);
        Assert.Same(shotgun, mech.deck.GetCardInHand(0).data);
    }

    [Fact]
    public void ARespawnerPutsItsCardBackAfterTheDelay()
    {
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        CardPickupRespawner spot = null;
        // The delay is a static, so it is set before the level is built, and it keeps its value
        // across tests.
        CardPickupRespawner.CARD_RESPAWN_DELAY = 1;
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () =>
        {
            spot = new GameObject("Respawner").AddComponent<CardPickupRespawner>();
            spot.transform.position = new Vector3(0, 1, 3);
            spot.card = shotgun;
        });
        InputDriver.Press("<Keyboard>/w");
        EngineLoop.Frames(30);
        InputDriver.Release("<Keyboard>/w");
        Assert.Same(shotgun, mech.deck.GetCardInHand(0).data);
        // Once its card is taken, the respawner hides its renderer and has no child pickup until
        // the delay has passed.
        Assert.False(spot._renderer.enabled);
        Assert.Null(spot.GetComponentInChildren<CardPickup>());
        // 60 frames are meant to cover the 1 s respawn delay.
        EngineLoop.Frames(60);
        Assert.True(spot._renderer.enabled);
        Assert.NotNull(spot.GetComponentInChildren<CardPickup>());
        // The static is set to 0 here so that later tests do not run with this test's delay.
        CardPickupRespawner.CARD_RESPAWN_DELAY = 0;
    }

    // The camera's field of view follows the player's speed (VelocityFX feeding CameraFOVManager).
    [Fact]
    public void AMomentumDashWidensTheFieldOfViewUntilThePlayerStops()
    {
        CameraFOVManager fov = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.MomentumDash), 2, () =>
        {
            mech.gameObject.AddComponent<Player>();
            mech.abilityDashTime = 0.5f;
            mech.abilityDashSpeed = 20;
            // The GameManager is given the camera transform that the velocity effects read.
            new GameObject("GameManager").AddComponent<GameManager>().p_CameraTransform = mech.playerCamera.cam.transform;
            GameObject cam = mech.playerCamera.cam.gameObject;
            VelocityFX fx = cam.AddComponent<VelocityFX>();
            fx.opacityByVelocityCurve = AnimationCurve.Linear(0, 0, 20, 1);
            fx.sphereTransform = new GameObject("VelocitySphere").transform;
            fov = cam.AddComponent<CameraFOVManager>();
            fov._cam = mech.playerCamera.cam;
        });
        // The field of view starts at 70 while the player is not moving.
        Assert.Equal(70, fov._cam.fieldOfView, 0);
        AltFire();
        EngineLoop.Frames(20);
        // Twenty frames into the 0.5 s dash, the player moves at the dash speed of 20 along +z,
        // and the faster movement has pushed the field of view past 74.
        Assert.Equal(20, mech.drifter.velocity.z, 0);
        Assert.True(fov._cam.fieldOfView > 74);

        EngineLoop.Frames(20); // the dash is over: its end velocity (none here) is kept
        Assert.Equal(0, mech.drifter.velocity.z, 0);
        EngineLoop.Frames(60);
        // Sixty frames after the player has stopped, the field of view has returned to 70.
        Assert.Equal(70, fov._cam.fieldOfView, 0);
    }

    [Fact]
    public void AFireballFliesAlongTheViewForItsTimeThenKeepsItsEndVelocity()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.Fireball), 2, () =>
        {
            mech.abilityFireballTime = 0.5f;
            mech.abilityFireballSpeed = 30;
            mech.abilityFireballEndVelocity = 5;
            mech.abilityFireballVelocityYMultiplier = new Vector2(0.5f, 1); // down, up
        });
        // Pitching the camera to -30 points the view 30° upward, so the fireball climbs.
        mech.playerCamera.transform.localRotation = Quaternion.Euler(-30, 0, 0);
        AltFire();
        Assert.True(mech.GetIsInFireball());
        // The upward part of the fireball's velocity is 30 × sin 30° = 15; the upward multiplier
        // is 1, so it stays at 15.
        Assert.Equal(15, mech.drifter.velocity.y, 0);
        EngineLoop.Frames(40);
        Assert.False(mech.GetIsInFireball());
        // Forty frames outlast the 0.5 s fireball; after it ends, the player keeps a speed equal
        // to abilityFireballEndVelocity, which is 5.
        Assert.Equal(5, mech.drifter.velocity.magnitude, 1);
    }

    // The zipline hooks onto a wall ahead (its face not turned up or down), at any height, and pulls the
    // player to 0.75 off its face; a floor is no zipline point.
    [Fact]
    public void AZiplineCarriesThePlayerToTheWallAheadButNotToAFloor()
    {
        BuildLevel(Card(PlayerCardData.DiscardAbility.Zipline), 2, () =>
        {
            mech.ziplineLayerMask = 1 << 12;
            GameObject wall = new GameObject("Wall");
            wall.layer = 12;
            wall.transform.position = new Vector3(0, 3, 20);
            // The wall is 1 deep and centred at z 20, so its near face is at z 19.5; 0.75 off that
            // face is z 18.75. The player's height of 3 is unchanged.
            wall.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
        });
        AltFire();
        Assert.True(mech._lastZiplinePointWasValid);
        Assert.Equal(new Vector3(0, 3, 18.75f), mech.transform.position);

        // Reshaped into a flat slab 1 high lying under the player, and with the camera pitched 90°
        // down, the trace hits an upward face; the point is then invalid and the player stays
        // where the first zipline left them.
        GameObject.Find("Wall").transform.SetPositionAndRotation(new Vector3(0, -10, 18.75f), Quaternion.identity);
        GameObject.Find("Wall").GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        mech.playerCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        AltFire();
        Assert.False(mech._lastZiplinePointWasValid);
        Assert.Equal(new Vector3(0, 3, 18.75f), mech.transform.position);
    }

    // Area hurts what stands within the stomp radius, on the ground too (stomp needs the air); backfire
    // costs the player one health.
    [Fact]
    public void AreaHurtsWhatIsAroundThePlayerAndBackfireHurtsThePlayer()
    {
        BaseDamageable near = null;
        BuildLevel(Card(PlayerCardData.DiscardAbility.Area), 0, () =>
        {
            GameObject n = new GameObject("Near");
            // Set 1.5 to the side, inside the stomp radius of 2; it loses the stomp damage of 30,
            // while the enemy 10 away keeps its 100.
            n.transform.position = new Vector3(1.5f, 1, 0);
            n.AddComponent<BoxCollider>();
            near = n.AddComponent<BaseDamageable>();
            near.maxHealth = 100;
        });
        AltFire();
        Assert.Equal(70, near.currentHealth);
        Assert.Equal(100, enemy.currentHealth);

        // The card's ability is switched in place; this is the copy made by Card, not the loaded
        // asset.
        mech.deck.GetCardInHand(0).data.discardAbility = PlayerCardData.DiscardAbility.Backfire;
        AltFire();
        Assert.Equal(2, mech.currentHumanHealth);
    }

    // The HUD's crosshair starts as the human's (white; the mech's takes the indicator colour); a picked up
    // card puts its crosshair texture on the muzzle flash's crosshair.
    [Fact]
    public void TheCrosshairIsTheHumansAndTakesAPickedUpCardsTexture()
    {
        PlayerUI ui = null;
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        BuildLevel(Card(PlayerCardData.DiscardAbility.None), 0, () => ui = BuildHud());
        // Right after the build, the crosshair material's colour is white.
        Assert.Equal(Color.white, ui.crosshairMat.GetColor("_Color"));

        mech.OnPickupCard(shotgun);
        // Picking up the shotgun sets its crosshairTexture as the base map of the muzzle flash
        // controller's crosshair material.
        Assert.Same(shotgun.crosshairTexture, mech.muzzleFlashController._crosshairMat.GetTexture("_BaseMap"));
    }
}
