using UnityEngine;
using System;

public class CardVendor : BaseDamageable
{
    public float _vendingTime = 1.7f;
    public float _vendingTimer = 0.0f;

    public bool _isVending = false;
    public PlayerCardData _cardData = new PlayerCardData();
    public int stock = 0;

    public TMPro.TextMeshPro stockText = null;

    public Vector3 _cardSpawnPosition = Vector3.zero;
    public bool _isCardSpawnedAndNotCollected = false;

    public Renderer _bodyRenderer;
    public Material _bodyMat;
    public Material _bodyMat2;
    public Material _neonMat;

    public UICard _uiCard = null;

    public Vector3 _startPosition = Vector3.zero;
    public float _shakeDist = 0.08f;
    public float _shakeOmega = 32f;

	public bool vendOnStart = false;

	public float m_fadeStrength = 0.0f;

	public Action<CardPickup> OnVendAction;
}
