using UnityEngine;

public class CardVendorDeluxe : BaseDamageable
{
    public float _vendingTime = 1.7f;
    public float _vendingTimer = 0.0f;

    public bool _isVending = false;
    public PlayerCardData[] hand = new PlayerCardData[] { new PlayerCardData(PlayerCard.Elevate), new PlayerCardData(PlayerCard.Purify), new PlayerCardData(PlayerCard.Godspeed) };
    public int stock = 1;

    public TMPro.TextMeshPro stockText = null;

    public GameObject slot = null;
    public Vector3 _cardSpawnPosition = Vector3.zero;

    public Renderer _bodyRenderer;
    public Material _bodyMat;
    public Material _bodyMat2;
    public Material _neonMat;

    public UICard _uiCard = null;

    public int m_numDelt;

    public Vector3 _startPosition = Vector3.zero;
    public float _shakeDist = 0.08f;
    public float _shakeOmega = 32f;

    public bool vendOnStart = false;

    public float m_cardBackStrength = 0.0f;
    public float m_activationRange = 10.0f;
}
