/*
 * Keeps one UICard object per PlayerCard in the uiCards dictionary and places each one according
 * to which list of the PlayerCardDeck holds it: a hand slot, a stacked deck position or a stacked
 * discard position. SetupUICards rebuilds the whole set and OnCardRemovedFromPlayerDeck removes
 * one; both then call UpdateCardUI to re-place the cards. UpdateCardAmmo refreshes a card's
 * visuals and the HUD, and marks a card whose limited clip is empty as exhausted.
 */
using UnityEngine;

public partial class PlayerUI
{
    public void SetupUICards(PlayerCardDeck deck)
    {
        // AddUICard uses Dictionary.Add, which throws on a duplicate key, so the old entries and
        // objects must be cleared first.
        DeleteUICards();

        // Caps the manager's deck hand size, not the deck parameter's, at the number of hand
        // slots. For example, handSize 8 with 5 slots becomes 5.
        Manager_Cards.instance.playerDeck.handSize = Mathf.Min(Manager_Cards.instance.playerDeck.handSize, uiCardHandPositions.Length);

        foreach (PlayerCard card in deck.deck)
        {
            if (card == null)
            {
                continue;
            }

            AddUICard(card);
        }

        //update
        UpdateCardUI(deck);
    }

    public void OnCardRemovedFromPlayerDeck(PlayerCard card, bool cardMovedToDeck)
    {
        if (uiCards.ContainsKey(card) == false)
        {
            return;
        }

        UICard uiCard = uiCards[card];
        uiCards.Remove(card);

        Destroy(uiCard.gameObject);

        UpdateCardUI(Manager_Cards.instance.playerDeck);
    }

    public void DeleteUICards()
    {
        foreach (var card in uiCards)
        {
            Destroy(card.Value.gameObject);
        }

        uiCards.Clear();
    }

    public void AddUICard(PlayerCard playerCard)
    {
        UICard uiCard = Instantiate(uiCardPrefab, transform).GetComponent<UICard>();

        uiCard.SetCard(playerCard);

        // The index is the count before adding, so cards stack upward in the order they were
        // added.
        SetUICardDeckPosition(uiCard, uiCards.Count); //uiCards is in deck order

        uiCards.Add(playerCard, uiCard);
    }

    public void SetUICardDeckPosition(UICard uic, int index)
    {
        // Offsets each card along world up by height × index. For example, index 3 with height
        // 0.02 sits 0.06 above the deck anchor.
        uic.SetTargetTransform(uiCardDeckPosition.position + Vector3.up * uiCardDeckElementHeight * index, uiCardDeckPosition.rotation, uiCardDeckPosition.localScale);    //Vector3.up is the face of the card
    }

    public void UpdateCardAmmo(PlayerCard card, bool updateHUD = true)
    {
        if (card != null && uiCards.ContainsKey(card))
            foreach (UICardAesthetics aesthetics in uiCards[card].UICards)
                aesthetics.SetCard(card, false);

        if (card == null || updateHUD == false)
        {
            return;
        }

        cardHUDUI.UpdateHUD(card);

        // A LIMITLESS clip is never marked; otherwise ammo at zero or below marks the card. The
        // flag is only set here, never cleared.
        bool noMoreBulletTime = card.data.clipSize != CardFunctionRequirement.LIMITLESS && card.currentAmmo <= 0;

        //do not discard card, simply mark as exhausted (card no longer usable, but ready to reload)
        if (noMoreBulletTime)
        {
            card.isExhausted = true;
        }
    }

    public void UpdateCardUI(PlayerCardDeck deck, bool onPickup = false, PlayerCardData cardData = null)
    {
        //hand
        for (int i = 0; i < deck.currentHand.Count; i++)
        {
            PlayerCard card = deck.currentHand[i];

            // Hand cards past the last slot index keep their current target.
            if (card == null || uiCards.ContainsKey(card) == false || i >= uiCardHandPositions.Length)
            {
                continue;
            }

            UICard uic = uiCards[card];
            uic.SetTargetTransform(uiCardHandPositions[i]);
        }

        //deck
        for (int i = 0; i < deck.currentDeck.Count; i++)
        {
            PlayerCard card = deck.currentDeck[i];

            if (card == null || uiCards.ContainsKey(card) == false)
            {
                continue;
            }

            SetUICardDeckPosition(uiCards[card], i);
        }

        //discard
        for (int i = 0; i < deck.discardPile.Count; i++)
        {
            PlayerCard card = deck.discardPile[i];

            if (card == null || uiCards.ContainsKey(card) == false)
            {
                continue;
            }

            UICard uic = uiCards[card];
            // Discard cards stack the same way as the deck, but above the discard anchor.
            uic.SetTargetTransform(uiCardDiscardPosition.position + Vector3.up * uiCardDeckElementHeight * i, uiCardDiscardPosition.rotation, uiCardDiscardPosition.localScale);
        }
    }

    public void ShakeUICard(PlayerCard card)
    {
        if (uiCards.ContainsKey(card) == false)
        {
            return;
        }

        UICard uiCard = uiCards[card];
    }
}
