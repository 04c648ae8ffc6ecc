/*
 * Serializable per-actor record of an actor ID, an XP total and a count of available gifts. Its
 * methods return a RelationshipData, an int level, a float progress value and a gift flag.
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
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetRelationshipLevel()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public float GetRelationshipProgress()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetHasGiftAvailable()
    {
        throw null;
    }
}
