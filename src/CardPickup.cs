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
}
