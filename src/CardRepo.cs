/*
 * Finds card assets by global ID.
 */
using UnityEngine;

/// <summary>
/// Scans every loaded CardData for a matching globalID; the first match wins, null if none.
/// </summary>
public class CardRepo
{
    public static CardRepo Instance { get; } = new CardRepo();

    public CardData GetCard(string globalID)
    {
        foreach (CardData c in Resources.FindObjectsOfTypeAll<CardData>()) if (c.globalID == globalID) return c;
        return null;
    }
}
