/*
 * A deck of cards: the cards it offers and the copies held in it.
 */
using System.Collections.Generic;

[System.Serializable]
public class CardDeck
{
    public List<CardData> cards = new List<CardData>();
    public List<CardCopyData> cardCopies = new List<CardCopyData>();
}
