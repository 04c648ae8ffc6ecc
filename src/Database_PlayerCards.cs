/*
 * Scene singleton with the HUD's card icons and symbols, and access to the player's deck.
 */
using UnityEngine;

public class Database_PlayerCards : MonoBehaviour
{
    public const string CHAR_AMMO_INF_BEAM = "\u221E";

    public static Database_PlayerCards instance;

    public Texture2D[] icon_ThrowPills;
    public Texture2D icon_ShieldBurst;
    public Texture2D[] icon_ThrowKnives;

    public void Awake()
    {
        instance = this;
    }

    public PlayerCardDeck GetPlayerDeck()
    {
        return Manager_Cards.instance != null ? Manager_Cards.instance.playerDeck : null;
    }
}
