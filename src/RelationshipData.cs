/*
 * Asset describing one relationship track, with an XP array and a reward list read alongside it.
 * Its methods return sidequest and reward counts as int arrays and report as a bool whether all
 * sidequests are done.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class RelationshipData : ScriptableObject
{
    /// <summary>
    /// Static, so it belongs to the type rather than to any one asset and is never part of an
    /// asset's serialized data.
    /// </summary>
    public static readonly int[] RELATIONSHIP_LEVELS;

    public int[] relationshipXP; // Amount of XP to reach the next relationship level, then cap out
    public List<RelationshipReward> relationshipRewards;  // Zipped with XP to determine what type of thing is to be unlocked at each level

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int[] GetSidequestCount()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CompletedAllSideQuests()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int[] GetRewardCount(string actorID)
    {
        throw null;
    }
}
