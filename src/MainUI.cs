/*
 * Scene singleton for the main gameplay HUD: holds the equipped card it shows and whether it is
 * up to date with the player's cards. MechController.SetPlayerCards marks it out of date and its
 * UpdateCards hands it the equipped card again: the hand's UI cards are then laid out anew, a card
 * new to the hand getting its UI card.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{
    public static MainUI i;

    public bool updated;
    public PlayerCard equippedCard;

    public void Awake()
    {
        i = this;
    }

    public void SetEquippedCard(PlayerCard card)
    {
        equippedCard = card;
        updated = true;
        if (!RM.ui || RM.mechController == null)
            return;
        PlayerCardDeck deck = RM.mechController.deck;
        foreach (PlayerCard inHand in deck.currentHand)
            if (inHand != null && !RM.ui.uiCards.ContainsKey(inHand))
                RM.ui.AddUICard(inHand);
        RM.ui.UpdateCardUI(deck);
    }
}
