/*
 * Asset listing the player cards, created from the Unity Assets menu.
 */
using UnityEngine;

[CreateAssetMenu()]
public class CardDatabaseData : ScriptableObject
{
    public PlayerCardData[] cards;

}
