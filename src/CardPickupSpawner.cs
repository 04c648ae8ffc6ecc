/*
 * Places a card pickup in the world through CardPickup.Spawn, either on Start when spawnOnStart is
 * set or whenever another script calls Spawn. Spawn raises the position when asked, parents the
 * pickup under followTransformOnSpawn, gives a physics-based pickup its starting velocity, then
 * records the spawned object and raises OnSpawnCard. Callers that need the pickup can take it from
 * Spawn's return value or from the OnSpawnCard callback.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class CardPickupSpawner : MonoBehaviour
{
    public PlayerCardData card;

    public CardPickupSpawner.Type holderType;

    public enum Type
    {
        Card,
        Chest,
        Respawner,
        Vendor,
        Crystal,
        Collectible,
        Crystal_Large,
        Crystal_Forcefield,
        Crystal_Explosive,
        Crystal_Explosive_Shell
    }

    public bool spawnOnStart;

    public bool offsetHeightFromGround;

    public GameObject _spawnedObject;

    public const float GROUND_OFFSET_HEIGHT = 2.2f;

    public const float GROUND_OFFSET_HEIGHT_CHEST = 2f;

    // How far off the ground are we?
    public const float GROUND_OFFSET_CRYSTAL = 3f;

    public Transform followTransformOnSpawn;

    public ObjectCoaster followObjectCoaster;

    public FollowSpring m_spring;

    public bool cardIsPhysicsBased;

    public Vector3 physicsBasedInitialVelocity;

    [FormerlySerializedAs("crystalSFXRadiusOverride")]
    public float collectibleSFXRadiusOverride;

    public bool vendOnStart;
    public int vendingStock;

    [Tooltip("This Tutorial card always spawns even if player has collected it.")]
    public bool alwaysSpawnThisTutorialCard;

    [Tooltip("Set this as the alternate position for the card to spawn after you've seen the tutorial already.")]
    public bool isAlternateTutorialCard;


    public int overrideStartingAmmo;

    public bool _hasSpawnedCard;

    public bool _cardHasBeenCollected;

    public Action<CardPickup> OnSpawnCard;

    public string spawnID;

    public void Start()
    {
        if (spawnOnStart)
            Spawn();
    }

    /// <summary>
    /// Spawns this spawner's card pickup at its position, raised off the ground when asked, with
    /// its initial velocity when physics based.
    /// </summary>
    public CardPickup Spawn()
    {
        // With offsetHeightFromGround set, a spawner at (0, 0, 0) puts its pickup at (0, 2.2, 0);
        // only GROUND_OFFSET_HEIGHT is applied here, not the chest or crystal offsets.
        Vector3 position = transform.position + (offsetHeightFromGround ? Vector3.up * GROUND_OFFSET_HEIGHT : Vector3.zero);
        // A null followTransformOnSpawn leaves the pickup unparented, because CardPickup.Spawn
        // reparents only for a non-null parent.
        CardPickup pickup = CardPickup.Spawn(position, card, cardIsPhysicsBased, followTransformOnSpawn);
        // The rb check means a pickup without a Rigidbody simply keeps no velocity instead of
        // throwing here.
        if (cardIsPhysicsBased && pickup.rb != null)
            pickup.rb.velocity = physicsBasedInitialVelocity;
        _spawnedObject = pickup.gameObject;
        _hasSpawnedCard = true;
        // Subscribers run after _spawnedObject and _hasSpawnedCard are set, so they already see
        // this spawner's updated state.
        if (OnSpawnCard != null)
            OnSpawnCard(pickup);
        return pickup;
    }
}
