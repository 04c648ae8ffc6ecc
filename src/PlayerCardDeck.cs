/*
 * Serializable container for a player's cards, holding a list of PlayerCardData and three lists of
 * PlayerCard: a standard set, what remains, and the hand. Its methods take hand indexes or card
 * data and return cards, counts or bool results. OnCardRemoved lets other code listen for a card
 * leaving, with a flag passed alongside it. AddCardInfo bundles a card with a duplicate flag so
 * one return value can carry both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// [Serializable] lets Unity store these public lists and the key inside whatever asset or
/// component holds a PlayerCardDeck.
/// </summary>
[Serializable]
public class PlayerCardDeck
{
    public List<PlayerCardData> deckData;  // Created default cards
    public List<PlayerCard> deck;          // Base, unique cards to be used as the standard
    public List<PlayerCard> currentDeck;   // Current remaining cards


    /// <summary>
    /// A const, so the value 2 is copied into every place that reads it and cannot be changed in
    /// the inspector.
    /// </summary>
    public const int CARD_RANK_MAX = 2;


    // A small amount of cards you have on hand to use from
    public List<PlayerCard> currentHand;


    public string katanaMiracleSidearmKey;

    public List<PlayerCard> discardPile;   // Played cards, shuffled back into the current deck
    public PlayerCard equippedCard;
    public PlayerCard discard;
    public int discardAmount;
    public int handSize = 3;

    public int clipSize { get { return equippedCard != null && equippedCard.data != null ? equippedCard.data.clipSize : 0; } }


    /// <summary>
    /// A struct, so it is returned by value, and default(AddCardInfo) has a null _playerCard and a
    /// false _isDuplicate.
    /// </summary>
    public struct AddCardInfo
    {
        public PlayerCard _playerCard;
        public bool _isDuplicate;
    }


    /// <summary>
    /// Its (PlayerCard, bool) shape matches RemoveCard's parameters. As an event it can only be
    /// raised from inside this class, and raising it with no subscribers needs a null check.
    /// </summary>
    public event Action<PlayerCard, bool> OnCardRemoved;


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Initialize()
    {
        if (deck == null) deck = new List<PlayerCard>();
        if (currentDeck == null) currentDeck = new List<PlayerCard>();
        if (currentHand == null) currentHand = new List<PlayerCard>();
        if (discardPile == null) discardPile = new List<PlayerCard>();
        deck.Clear();
        if (deckData != null)
            foreach (PlayerCardData data in deckData)
                if (data != null)
                    deck.Add(new PlayerCard(data, data.clipSize, false));
        currentHand.Clear();
        discardPile.Clear();
        currentDeck.Clear();
        currentDeck.AddRange(deck);
        currentDeck.Shuffle();
    }

    /// <summary>
    /// Callers that omit the argument get includeKatana as false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DiscardAllCards(bool includeKatana = false)
    {
        for (int i = currentHand.Count - 1; i >= 0; i--)
        {
            PlayerCard card = currentHand[i];
            if (!includeKatana && card != null && card.data != null && card.data.cardID == katanaMiracleSidearmKey)
                continue;
            RemoveCard(card, false);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RemoveCard(PlayerCard card, bool cardMovedToDeck)
    {
        currentHand.Remove(card);
        if (cardMovedToDeck)
            currentDeck.Add(card);
        else
            discardPile.Add(card);
        if (OnCardRemoved != null)
            OnCardRemoved(card, cardMovedToDeck);
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AddCardInfo AddCard(PlayerCardData newCard, int overrideAmmo)
    {
        AddCardInfo info = new AddCardInfo();
        PlayerCard existing = currentHand.Find(c => c != null && c.data == newCard);
        if (existing != null)
        {
            existing.currentAmmo += overrideAmmo != -1 ? overrideAmmo : newCard.clipSize;
            info._playerCard = existing;
            info._isDuplicate = true;
            return info;
        }
        info._playerCard = new PlayerCard(newCard, overrideAmmo != -1 ? overrideAmmo : newCard.clipSize, false);
        currentHand.Add(info._playerCard);
        return info;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard GetCardInHand(int handIndex)
    {
        if (handIndex < 0 || handIndex >= currentHand.Count)
            return null;
        return currentHand[handIndex];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CycleHand(int toHandIndex)
    {
        if (currentHand.Count < 2 || toHandIndex < 0 || toHandIndex >= currentHand.Count)
            return false;
        PlayerCard card = currentHand[0];
        currentHand.RemoveAt(0);
        currentHand.Insert(toHandIndex, card);
        return true;
    }

    /// <summary>
    /// Callers that omit the optional arguments get drawNewCardToIndex as 0 and wasDiscard as
    /// false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool OnPlayedCard(int handIndex, int drawNewCardToIndex = 0, bool wasDiscard = false)
    {
        PlayerCard card = GetCardInHand(handIndex);
        if (card == null)
            return false;
        RemoveCard(card, false);
        if (wasDiscard)
            discardAmount++;
        PlayerCard drawn = DrawCard();
        if (drawn == null)
            return false;
        currentHand.Remove(drawn);
        currentHand.Insert(Mathf.Clamp(drawNewCardToIndex, 0, currentHand.Count), drawn);
        return true;
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetHandCount()
    {
        return currentHand.Count;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetDeckCount()
    {
        return currentDeck.Count;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard[] GetFixedDeck()
    {
        return deck.ToArray();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<PlayerCard> GetCurrentDeck()
    {
        return currentDeck;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<PlayerCard> GetCurrentHand()
    {
        return currentHand;
    }

    /// <summary>
    /// Puts the discard pile back into the current deck and shuffles it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Shuffle()
    {
        currentDeck.AddRange(discardPile);
        discardPile.Clear();
        currentDeck.Shuffle();
    }

    /// <summary>
    /// Draws the top card of the current deck into the hand, shuffling the discard pile in when
    /// the deck is empty. Null when no card is left.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard DrawCard()
    {
        if (currentDeck.Count == 0)
            Shuffle();
        if (currentDeck.Count == 0)
            return null;
        PlayerCard card = currentDeck[0];
        currentDeck.RemoveAt(0);
        currentHand.Add(card);
        return card;
    }

    /// <summary>
    /// Takes one shot from the card at that hand index: null when there is no card there or it
    /// is out of ammo; bottomless cards never run out.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard DrawCard(int handIndex)
    {
        if (handIndex < 0 || handIndex >= currentHand.Count)
            return null;
        PlayerCard card = currentHand[handIndex];
        if (card == null || (!card.bottomless && card.currentAmmo <= 0))
            return null;
        if (!card.bottomless)
            card.currentAmmo--;
        return card;
    }

    /// <summary>
    /// Adds a picked up card to the hand (a duplicate adds its ammo to the one held) and makes it
    /// the current card, in hand slot 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void EquipCard(PlayerCardData data)
    {
        if (data == null)
            return;
        equippedCard = AddCard(data, -1)._playerCard;
        currentHand.Remove(equippedCard);
        currentHand.Insert(0, equippedCard);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard GetEquippedCard()
    {
        return equippedCard;
    }

    /// <summary>
    /// Whether weapon cards remain to be drawn, in the current deck or the discard pile.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool HasUncollectedAttackCards()
    {
        Predicate<PlayerCard> isAttack = c => c != null && c.data != null && (c.data.cardType == PlayerCardData.Type.WeaponHitscan || c.data.cardType == PlayerCardData.Type.WeaponProjectile);
        return currentDeck.Exists(isAttack) || discardPile.Exists(isAttack);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCardData GetEquippedCardData()
    {
        return equippedCard != null ? equippedCard.data : null;
    }
}
