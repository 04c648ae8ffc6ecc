/*
 * One copy of a card in a deck.
 */
[System.Serializable]
public class CardCopyData
{
    public CardData data;
}
