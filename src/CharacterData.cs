/*
 * One character of a campaign: who it is, whether the player has met it, the gifts it holds for the
 * player, and the experience its relationship needs per level and in all.
 */
using UnityEngine;

public class CharacterData : ScriptableObject
{
    public enum CharacterID { Mikey, Raz, Violet, Yellow, Red, Green }

    public string ID;
    public bool hasBeenMet;
    public bool giftAvailable;
    public int giftCount;
    // Relationship stages the character's story offers.
    public int stages;
    public int relationshipUnlockableXP = 100;
    public int relationshipMaxLevel = 5;
    // The item the character has equipped, and whether the character is the player's own.
    public ItemData _item;
    public bool _isPlayer;

    public int GetRelationshipUnlockableXP() => relationshipUnlockableXP;
    public int GetRelationshipMaxXP() => relationshipUnlockableXP * relationshipMaxLevel;
    public int GetRelationshipMaxLevel() => relationshipMaxLevel;
}
