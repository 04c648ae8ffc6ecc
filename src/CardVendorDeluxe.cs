/*
 * A damageable vendor that, when hit while the mech is within range, shakes in place for a set
 * time and then deals its whole hand as card pickups in a row. Each deal uses one unit of stock.
 * OnHit and Start only call Vend, which arms the timer. Update then runs the shake and, once the
 * timer runs out, the deal.
 */
using UnityEngine;

public class CardVendorDeluxe : BaseDamageable
{
    public float _vendingTime = 1.7f;
    public float _vendingTimer = 0.0f;

    public bool _isVending = false;
    /// <summary>
    /// The default hand is one card each of Elevate, Purify and Godspeed, and each deal spawns
    /// every entry.
    /// </summary>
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

    /// <summary>
    /// Counts the pickups spawned in the latest deal; it is reset to zero at the start of each
    /// deal.
    /// </summary>
    public int m_numDelt;

    public Vector3 _startPosition = Vector3.zero;
    public float _shakeDist = 0.08f;
    public float _shakeOmega = 32f;

    public bool vendOnStart = false;

    public float m_cardBackStrength = 0.0f;
    /// <summary>
    /// Distance in world units from the mech within which a hit starts vending; a distance exactly
    /// equal to it still counts.
    /// </summary>
    public float m_activationRange = 10.0f;

    public new void Start()
    {
        base.Start();
        // The shake swings about this rest position, and Update puts the vendor back on it when
        // vending ends.
        _startPosition = transform.position;
        stockText.text = stock.ToString();
        if (vendOnStart)
            Vend();
    }

    /// <summary>
    /// A hit doesn't hurt the vendor: it starts vending when the player is in range.
    /// </summary>
    public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
    {
        MechController mech = RM.mechController;
        // With no mech present, or with the mech out of range, the hit does nothing.
        if (mech != null && Vector3.Distance(mech.transform.position, transform.position) <= m_activationRange)
            Vend();
        return false;
    }

    public void Vend()
    {
        // Pickups left uncollected from an earlier deal don't block a new vend; only a running
        // vend or empty stock does.
        if (_isVending || stock <= 0)
            return;
        _isVending = true;
        _vendingTimer = _vendingTime;
    }

    /// <summary>
    /// The vendor shakes while vending; then it deals its hand, one pickup a card side by side
    /// from the spawn position (local), and takes one from its stock.
    /// </summary>
    public void Update()
    {
        if (!_isVending)
            return;

        _vendingTimer -= Time.deltaTime;
        // The offset along local right is sin(timer × omega) × dist, so 32 and 0.08 swing it ±0.08
        // units about five times a second.
        transform.position = _startPosition + transform.right * Mathf.Sin(_vendingTimer * _shakeOmega) * _shakeDist;
        if (_vendingTimer > 0.0f)
            return;

        _isVending = false;
        transform.position = _startPosition;
        stock--;
        stockText.text = stock.ToString();
        m_numDelt = 0;
        for (int i = 0; i < hand.Length; i++)
        {
            // Centres the row on the spawn point one local unit apart: with three cards, i − 1
            // gives −1, 0 and 1.
            Vector3 offset = Vector3.right * (i - (hand.Length - 1) * 0.5f);
            CardPickup.Spawn(transform.TransformPoint(_cardSpawnPosition + offset), hand[i], false);
            m_numDelt++;
        }
    }
}
