/*
 * Serializable per-actor record of an actor ID, an XP total and a count of available gifts. Its
 * methods return a RelationshipData, an int level, a float progress value and a gift flag, and
 * GiveGift spends a gift for XP.
 */
using UnityEngine;

[System.Serializable]
public class RelationshipStats
{
    public string actorID;
    /// <summary>
    /// A single int, unlike RelationshipData.relationshipXP, which is an array.
    /// </summary>
    public int relationshipXP;
    public int giftsAvailable;


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public RelationshipData GetRelationshipData()
    {
        // The actor's relationship track, from its actor data.
        ActorData actor = GameActorRegistry.GetActorData(actorID);
        return actor == null ? null : actor.GetRelationship();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetRelationshipLevel()
    {
        return RelationshipData.GetLevelForXP(relationshipXP, actorID);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public float GetRelationshipProgress()
    {
        // How far the XP is from the current level's threshold to the next one's; 1 at the last level.
        int level = GetRelationshipLevel();
        int[] levels = RelationshipData.RELATIONSHIP_LEVELS;
        if (level + 1 >= levels.Length)
            return 1f;
        return (float)(relationshipXP - levels[level]) / (levels[level + 1] - levels[level]);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetHasGiftAvailable()
    {
        return giftsAvailable > 0;
    }

    /// <summary>
    /// Gives one of the gifts available: adds the XP the actor's relationship track sets for the
    /// current level (relationshipXP, its last amount past the end). False with no gift to give.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GiveGift()
    {
        RelationshipData data = GetRelationshipData();
        if (!GetHasGiftAvailable() || data == null || data.relationshipXP.Length == 0)
            return false;
        giftsAvailable--;
        relationshipXP += data.relationshipXP[Mathf.Min(GetRelationshipLevel(), data.relationshipXP.Length - 1)];
        return true;
    }
}
