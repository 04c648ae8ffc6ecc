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

	public new void Start()
	{
		base.Start();
		_startPosition = transform.position;
		stockText.text = stock.ToString();
		if (vendOnStart)
			Vend();
	}

	/// <summary>
	/// A hit doesn't hurt the vendor: it starts vending.
	/// </summary>
	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		Vend();
		return false;
	}

	/// <summary>
	/// Starts vending while stock is left and no vended card waits to be collected.
	/// </summary>
	public void Vend()
	{
		if (_isVending || _isCardSpawnedAndNotCollected || stock <= 0)
			return;
		_isVending = true;
		_vendingTimer = _vendingTime;
	}

	/// <summary>
	/// The vendor shakes while vending; then it spawns its card at the spawn position (local) and
	/// takes one from its stock.
	/// </summary>
	public void Update()
	{
		if (!_isVending)
			return;

		_vendingTimer -= Time.deltaTime;
		transform.position = _startPosition + transform.right * Mathf.Sin(_vendingTimer * _shakeOmega) * _shakeDist;
		if (_vendingTimer > 0.0f)
			return;

		_isVending = false;
		transform.position = _startPosition;
		stock--;
		stockText.text = stock.ToString();

		CardPickup pickup = CardPickup.Spawn(transform.TransformPoint(_cardSpawnPosition), _cardData, false);
		_isCardSpawnedAndNotCollected = true;
		pickup._onPickupCollected = () => _isCardSpawnedAndNotCollected = false;
		if (OnVendAction != null)
			OnVendAction(pickup);
	}
}
