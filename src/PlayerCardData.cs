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
        GreenMemoryItem
    }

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

    public string cardID;

    public string cardName;

    [TextArea]
    public string cardDescription;

    public string textToReplace;

    public PlayerCardData.ReplacementType whatToReplaceTextWith;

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
    public int storePrice;

    [Header("Extra")]
    public Sprite tutorialSprite;
    public ActorData giftCollectibleOwner;

    public GameObject overrideGameObject;

    public MenuScreenItemShowcase.ItemType showcaseItemType;
}
