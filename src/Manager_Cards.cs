/*
 * Scene singleton holding the player's card deck for the HUD.
 */
using UnityEngine;

public class Manager_Cards : MonoBehaviour
{
    public static Manager_Cards instance;

    public PlayerCardDeck playerDeck;

    public void Awake()
    {
        instance = this;
        if (playerDeck == null && RM.mechController != null)
            playerDeck = RM.mechController.deck;
    }
}
