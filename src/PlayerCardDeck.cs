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
        throw null;
    }

    /// <summary>
    /// Callers that omit the argument get includeKatana as false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DiscardAllCards(bool includeKatana = false)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RemoveCard(PlayerCard card, bool cardMovedToDeck)
    {
        throw null;
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AddCardInfo AddCard(PlayerCardData newCard, int overrideAmmo)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard GetCardInHand(int handIndex)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CycleHand(int toHandIndex)
    {
        throw null;
    }

    /// <summary>
    /// Callers that omit the optional arguments get drawNewCardToIndex as 0 and wasDiscard as
    /// false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool OnPlayedCard(int handIndex, int drawNewCardToIndex = 0, bool wasDiscard = false)
    {
        throw null;
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetHandCount()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetDeckCount()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCard[] GetFixedDeck()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<PlayerCard> GetCurrentDeck()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<PlayerCard> GetCurrentHand()
    {
        throw null;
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
    /// Equips a new card with a full clip; the card it replaces goes to the discard pile.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void EquipCard(PlayerCardData data)
    {
        if (equippedCard != null)
            discardPile.Add(equippedCard);
        equippedCard = data != null ? new PlayerCard(data, data.clipSize, false) : null;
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
