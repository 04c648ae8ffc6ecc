/*
 * A character's relationship definition: its ID and name, the relationship cap and the step
 * (popup text, achievement) of each relationship level.
 */
using UnityEngine;

public class CharacterDef : ScriptableObject
{
    public string _characterID;
    public string _characterName;
    public RelationshipDef[] _relationshipDefs = new RelationshipDef[0];

    public int RelationshipCap => _relationshipDefs.Length;

    // The step of that level, clamped to the defined ones.
    public RelationshipDef GetRelationshipData(int level) => _relationshipDefs.Length == 0 ? new RelationshipDef() : _relationshipDefs[Mathf.Clamp(level - 1, 0, _relationshipDefs.Length - 1)];
}
