using UnityEngine;

public class CardPickupRespawner : MonoBehaviour
{
    public Renderer _renderer;

    public PlayerCardData card;

    public static float CARD_RESPAWN_DELAY;

    public void Start()
    {
        Spawn();
    }

    /// <summary>
    /// Puts its card out as a pickup here, shown by its renderer.
    /// </summary>
    public void Spawn()
    {
        _renderer.enabled = true;
        CardPickup pickup = CardPickup.Spawn(transform.position, card, false, transform);
        pickup._onPickupCollected = OnCollected;
    }

    /// <summary>
    /// Once its card is taken, the spot goes dark and the card comes back after the respawn delay.
    /// </summary>
    public void OnCollected()
    {
        _renderer.enabled = false;
        Invoke("Spawn", CARD_RESPAWN_DELAY);
    }
}
