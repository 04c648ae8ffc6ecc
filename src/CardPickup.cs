using System;
using UnityEngine;

public class CardPickup : MonoBehaviour
{
    public PlayerCardData defaultCard;

    public UICard uiCard;

    public PlayerCardData _currentCard;

    public float _seed;

    public Action _onPickupCollected;

    public float _startRadius;
    public float _stompRadius;
    public CapsuleCollider _collider;
    public bool _pickupAble;

    public CollectibleGiftBox giftBox;

    public InsightBallFX insightBallFX;

    public bool lookAtPlayer;

    public bool _isPhysical;

    public Rigidbody _rigidbody;

    public bool _cardRespondsToAfterglow;

    public bool _initialized;

    public bool autoPickup;

    public Rigidbody rb
    {
        get { return _rigidbody; }
        set { _rigidbody = value; }
    }

    /// <summary>
    /// Creates a pickup holding the card at the position under the parent; physical pickups get a
    /// Rigidbody.
    /// </summary>
    public static CardPickup Spawn(Vector3 position, PlayerCardData card, bool physical, Transform parent = null)
    {
        CardPickup pickup = DarkMatter.GameplayManagers.SpawnCardPickup(card, position, physical);
        if (parent != null)
            pickup.transform.SetParent(parent, true);
        return pickup;
    }

    public void Start()
    {
        if (_currentCard == null)
            _currentCard = defaultCard;
        _pickupAble = true;
        _initialized = true;
    }

    public void Update()
    {
        if (autoPickup && _pickupAble && RM.mechController != null)
            Collect(RM.mechController);
    }

    /// <summary>The player walking in picks the card up.</summary>
    public void OnTriggerEnter(Collider other)
    {
        MechController mech = other.GetComponentInParent<MechController>();
        if (mech != null && _pickupAble)
            Collect(mech);
    }

    /// <summary>Gives the card to the player, runs the collect action and removes the pickup.</summary>
    public void Collect(MechController mech)
    {
        _pickupAble = false;
        mech.OnPickupCard(_currentCard);
        if (_onPickupCollected != null)
            _onPickupCollected();
        Destroy();
    }

    /// <summary>Removes the pickup from the world.</summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
