/*
 * A card asset, known across the game by its global ID.
 */
using UnityEngine;

public class CardData : ScriptableObject
{
    public string globalID;
}
