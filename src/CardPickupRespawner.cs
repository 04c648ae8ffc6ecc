using UnityEngine;

public class CardPickupRespawner : MonoBehaviour
{
    public Renderer _renderer;

    public PlayerCardData card;

    public static float CARD_RESPAWN_DELAY;
}
