/*
 * A card asset, created from the asset menu, that holds a card's text, type, tuning, art and store
 * values and derives display values from them. DisplayDescription fills a placeholder in the
 * description, the stat properties turn tuning into store numbers, and cardtype and weaponType
 * sort the card for the UI. GrantCard and the equip methods reach the player through
 * RM.mechController and do nothing when it is null, while OnPickup and OnHitLogic act on the mech
 * and targets passed to them.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[CreateAssetMenu]
public class PlayerCardData : ScriptableObject
{
    public enum Type
    {
        WeaponHitscan,
        WeaponProjectile,
        SpecialConsumable,
        SpecialPassive,
        SpecialConsumableAutomatic,
        SpecialAbility
    }

    public enum ConsumableType
    {
        HealthUp,
        BoostUp,
        Suicide,
        Ammo,
        ExtractionItem,
        Tutorial,
        LoreCollectible,
        GiftCollectible,
        Memory,
        GreenMemoryItem,
        Multifruit
    }

    /// <summary>
    /// Values are spaced by ten, except Flap at 15; because serialized assets store these numbers,
    /// changing a value changes which ability existing cards hold.
    /// </summary>
    public enum DiscardAbility
    {
        None = 0,
        Jump = 10,
        Flap = 15,
        Bomb = 20,
        Freeze = 30,
        Dash = 40,
        Stomp = 50,
        Telefrag = 60,
        Kickback = 70,
        Stun = 80,
        Consumable = 90,
        ShieldBash = 100,
        Rocket = 110,
        Resurrect = 120,
        PoisonBoost = 130,
        Zipline = 140,
        Mine = 150,
        Rapture = 160,
        Miracle = 170,
        Backfire = 180,
        Fireball = 190,
        Normal = 200,
        Pierce = 210,
        Area = 220,
        MomentumDash = 230,
    }

    public enum HitscanEffect
    {
        None = 0,
        Stun = 10,
        StealHealth = 20,
        Explosive = 30,
        HurtSelf = 40,
        Hover = 50
    }

    public enum PassiveAbility
    {
        None = 0,
        LowGravity = 10,
        Stealth = 20,
        Shield = 30,
        AddForce = 40
    }

    public enum ReplacementType
    {
        None,
        String,
        Number,
        DiscardButton,
        Jump,
        Restart,
        ShootTut,
        Movement
    }

    /// <summary>
    /// GetUnlocked uses this as its hub variable key, and a null or empty ID makes cardtype report
    /// Template.
    /// </summary>
    public string cardID;

    public string cardName;

    [TextArea]
    public string cardDescription;

    /// <summary>
    /// DisplayDescription searches for this placeholder; when it is empty the description is shown
    /// exactly as written.
    /// </summary>
    public string textToReplace;

    /// <summary>
    /// DisplayDescription handles only Number and String; every other value leaves the description
    /// unchanged.
    /// </summary>
    public PlayerCardData.ReplacementType whatToReplaceTextWith;

    /// <summary>
    /// In the String case DisplayDescription inserts this string as it stands.
    /// </summary>
    public string textToReplaceWithKey;

    public int numberToReplaceTextWith;
    public PlayerCardData.Type cardType;

    public int optionalInt;

    public PlayerCardData.ConsumableType consumableType;

    public PlayerCardData.DiscardAbility discardAbility;

    [Tooltip("This has no use unless the card is a Special Ability card. Instead of normal ammo, use this ability")]
    public PlayerCardData.DiscardAbility specialAbility;

    public PlayerCardData.HitscanEffect hitscanEffect;

    public PlayerCardData.PassiveAbility passiveAbility;

    public bool cannotDropCard;

    [Tooltip("This card is the actual card played when you use the assigned ability")]
    public bool isAbilityCard;

    [Header("Feedback")]
    public Vector2 screenshake;

    public Texture2D cardDesignTexture;
    public Texture2D cardBGTextureOverride;
    public Texture2D cardColorMaskTextureOverride;
    public Color cardColor;

    public MuzzleFlashController.FlashType muzzleFlashType;

    public Vector2 crosshairOverheatScaleRange;

    [Header("HUD Icons")]
    public Texture2D weaponIconTexture;

    public Texture2D abilityIconTextureActive;

    public Texture2D abilityIconTextureDisabled;

    public Texture2D crystalTexture;

    [Header("Audio")]
    public string weaponAudioName;

    [Header("Hitscan")]
    public float hitScanSpread;
    public float hitScanSpreadMin;
    public int hitScanDamage;
    public float hitScanDist;

    [Header("Projectile")]
    public string projectileID;

    [Header("Tuning")]
    public float fireRate;
    public float manualFireRate;

    public HitscanBurstData burstData;

    public bool burstIsMeleeSwipe;


    [Tooltip("If this is zero, use a raycast. If this is over 0, use a spherecast of x width")]
    public float hitscanSpherecastWidth;

    public float rigidbodyKnockback;

    [Tooltip("This is only relevant if the card has the passive ability AddForce")]
    public Vector3 addForce;

    public bool canParryProjectiles;

    [Header("Ammo")]
    public int clipSize;

    public float cardSwapTime;

    public float cardDrawTime;

    [Header("Overheat")]
    public float overheatDecaySpeed;

    public float overheatPerShot;

    [Header("Store")]
    public bool soldInStore;
    public int unlockedOnMission;
    /// <summary>
    /// GetReturnValue pays back half of this.
    /// </summary>
    public int storePrice;

    [Header("Extra")]
    public Sprite tutorialSprite;
    public ActorData giftCollectibleOwner;

    public GameObject overrideGameObject;

    public MenuScreenItemShowcase.ItemType showcaseItemType;

    // The item this card belongs to (one of its itemCards), shown when the card is showcased.
    public ItemData item;

    [Header("Player")]
    public int id;
    public int burstCount = 1;
    public int hitCount = 1;
    public int pickupCount;
    public float spreadHorizontal;
    public float spreadVertical;
    /// <summary>
    /// Defaults to 1, the same as burstCount and hitCount, so a new asset starts with factors that
    /// leave its values unscaled.
    /// </summary>
    public float wideSpreadFactor = 1f;
    public string sfxOnHit;
    public bool isNoise;
    public float explosionRadius;
    public bool autoFire;
    public bool requiresMouseRelease;
    public Texture2D crosshairTexture;
    public PlayerCardAbility ability;
    public Texture2D[] icon;
    public int quality;
    public bool IsAdvanced;

    [Header("Store Display")]
    public Sprite cardSprite;
    public CardRenderTexture _renderTextureFront;
    public CardRenderTexture _renderTextureBack;
    public int randomSlot;

    public string DisplayDescription
    {
        get
        {
            // The empty check must come first, because string.Replace throws when the text to
            // replace is empty.
            if (string.IsNullOrEmpty(textToReplace))
                return cardDescription;
            switch (whatToReplaceTextWith)
            {
                // Every occurrence is replaced: with description "Deals X damage, X times",
                // placeholder "X" and number 3, the result is "Deals 3 damage, 3 times".
                case PlayerCardData.ReplacementType.Number: return cardDescription.Replace(textToReplace, numberToReplaceTextWith.ToString());
                case PlayerCardData.ReplacementType.String: return cardDescription.Replace(textToReplace, textToReplaceWithKey);
                default: return cardDescription;
            }
        }
    }

    // Store stats, from the card's tuning.
    public float Damage { get { return hitScanDamage; } }
    public float Rate { get { return fireRate; } }
    public float Range { get { return hitScanDist; } }
    /// <summary>
    /// Spread 0.25 gives round(0.75 × 100) = 75; a spread of 1 or more reads 0, and a negative
    /// spread is clamped to 100.
    /// </summary>
    public int Accuracy { get { return Mathf.RoundToInt(Mathf.Clamp01(1f - hitScanSpread) * 100f); } }
    /// <summary>
    /// Same mapping from overheatPerShot, so 0.1 heat per shot reads 90 and 1 or more reads 0.
    /// </summary>
    public int Durability { get { return Mathf.RoundToInt(Mathf.Clamp01(1f - overheatPerShot) * 100f); } }

    /// <summary>
    /// What selling the card back returns: half its store price.
    /// </summary>
    public int GetReturnValue()
    {
        // Integer division rounds down, so a price of 15 returns 7.
        return storePrice / 2;
    }

    /// <summary>
    /// A card is unlocked once the hub variable of its ID is set.
    /// </summary>
    public bool GetUnlocked()
    {
        int value;
        // The card counts as unlocked only if the variable exists and is above zero; a missing
        // dictionary, a missing key, or a value of zero or less all read as locked.
        return GameDataManager.hubVariables != null && GameDataManager.hubVariables.TryGetValue(cardID, out value) && value > 0;
    }

    /// <summary>
    /// The card's kind as the card UI shows it: an ability, a health pick-up, a blank template
    /// (no ID) or a weapon.
    /// </summary>
    public PlayerCardType cardtype
    {
        get
        {
            // The ability check comes first, so an ability card that is also a HealthUp consumable
            // shows as Ability, and an empty ID reads as Template only after both earlier checks
            // fail.
            if (cardType == PlayerCardData.Type.SpecialAbility || isAbilityCard)
                return PlayerCardType.Ability;
            // HealthUp is the enum's first value and so the default, which is why the card type
            // must also be one of the two consumables; a passive card left at HealthUp falls
            // through to the later checks.
            if (consumableType == PlayerCardData.ConsumableType.HealthUp && (cardType == PlayerCardData.Type.SpecialConsumable || cardType == PlayerCardData.Type.SpecialConsumableAutomatic))
                return PlayerCardType.Health;
            if (string.IsNullOrEmpty(cardID))
                return PlayerCardType.Template;
            return PlayerCardType.Weapon;
        }
    }

    /// <summary>
    /// Projectile and special cards return false here.
    /// </summary>
    public bool NormalHitUsesHitscan { get { return cardType == PlayerCardData.Type.WeaponHitscan; } }

    public CardWeaponType weaponType
    {
        get
        {
            // Consumable, passive and ability types all map to NONE.
            switch (cardType)
            {
                case PlayerCardData.Type.WeaponHitscan: return CardWeaponType.HITSCAN;
                case PlayerCardData.Type.WeaponProjectile: return CardWeaponType.PROJECTILE;
                default: return CardWeaponType.NONE;
            }
        }
    }

    /// <summary>
    /// Cards with autoFire cleared report SEMI_AUTOMATIC.
    /// </summary>
    public PlayerCardFireType cardTrigger { get { return autoFire ? PlayerCardFireType.AUTOMATIC : PlayerCardFireType.SEMI_AUTOMATIC; } }

    public PlayerCardData()
    {
    }

    /// <summary>
    /// Sets only cardID; every other field keeps its default.
    /// </summary>
    public PlayerCardData(string newCardID)
    {
        cardID = newCardID;
    }

    /// <summary>
    /// Gives the card to the player as if picked up.
    /// </summary>
    public static void GrantCard(PlayerCardData data)
    {
        // Does nothing when there is no current mech or no data.
        MechController mech = RM.mechController;
        if (mech != null && data != null)
            mech.OnPickupCard(data);
    }

    /// <summary>
    /// Equipping the card gives the player its passive ability; unequipping takes it away.
    /// </summary>
    public void WhenEquipped()
    {
        // This overwrites whatever passive the mech had, since the mech stores only one at a time.
        MechController mech = RM.mechController;
        if (mech != null)
            mech.currentPassiveAbility = passiveAbility;
    }

    public void WhenUnequipped()
    {
        MechController mech = RM.mechController;
        // The equality check stops unequipping from clearing a passive that another card set
        // later; if two cards share a passive, unequipping either one clears it.
        if (mech != null && mech.currentPassiveAbility == passiveAbility)
            mech.currentPassiveAbility = PlayerCardData.PassiveAbility.None;
    }

    /// <summary>
    /// The player's side of a hit on a damageable: stealing health heals, hurting self hurts, and
    /// hovering stops the fall.
    /// </summary>
    public void OnPickup(MechController mech, BaseDamageable target)
    {
        // Only these three effects act here; Stun, Explosive and None fall through and do nothing.
        switch (hitscanEffect)
        {
            case PlayerCardData.HitscanEffect.StealHealth:
                // Heals by one, capped at maxHealth: at 4 of 5 the mech goes to 5, and at 5 of 5
                // it stays at 5.
                mech.SetHealth(Mathf.Min(mech.currentHealth + 1, mech.maxHealth));
                break;
            case PlayerCardData.HitscanEffect.HurtSelf:
                // Deals 1 to the mech, using the target's position as the hit point.
                mech.OnHit(1, target.transform.position, true);
                break;
            case PlayerCardData.HitscanEffect.Hover:
                mech.drifter.ResetVerticalVelocity();
                break;
        }
    }

    /// <summary>
    /// Deals the card's hitscan damage (as a damageable's, so a killed enemy counts for its wave) at the hit
    /// point to each target that can be hurt (not invincible) and pushes their bodies.
    /// </summary>
    public void OnHitLogic(RaycastHit hit, PlayerCardData data, BaseDamageable[] targets)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            // Null and invincible targets are skipped rather than ending the loop, so later
            // targets still take damage.
            if (targets[i] == null || targets[i].GetIsInvincible())
                continue;
            // Damage comes from the data argument, not from this asset's own hitScanDamage.
            targets[i].OnHit(hit.point, data.hitScanDamage, BaseDamageable.DamageSource.Damageable);
            Rigidbody body = targets[i].GetComponent<Rigidbody>();
            // A knockback of zero skips the force; the push runs against the hit normal, which
            // drives the body into the surface that was hit.
            if (body != null && data.rigidbodyKnockback != 0)
                body.AddForce(-hit.normal * data.rigidbodyKnockback);
        }
    }
}
