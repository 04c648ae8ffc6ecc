/*
 * Card deck limits, hand size and shuffle time in seconds.
 */
using UnityEngine;

public class CardDeckRules : Singleton<CardDeckRules>
{
    public int maxCardsPerDeck = 20;
    public int handSize = 5;
    public float shuffleTime = 0.25f;
}
