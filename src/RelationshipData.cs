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
    /// asset's serialized data. The XP each level starts at: the relationship table of
    /// Resources/XPRelationshipData, which the relationship XP bar reads too.
    /// </summary>
    public static readonly int[] RELATIONSHIP_LEVELS = PublicData.JsonHelper.GetPrimitiveArray<int>(PublicData.DataUtil.ReadJson("XPRelationshipData"), "Relationship").ToArray();

    public int[] relationshipXP; // Amount of XP to reach the next relationship level, then cap out
    public List<RelationshipReward> relationshipRewards;  // Zipped with XP to determine what type of thing is to be unlocked at each level

    /// <summary>
    /// The relationship level reached with the given XP: how many RELATIONSHIP_LEVELS thresholds
    /// past the first it meets.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int GetLevelForXP(int xp, string actorName)
    {
        int level = 0;
        while (level + 1 < RELATIONSHIP_LEVELS.Length && xp >= RELATIONSHIP_LEVELS[level + 1])
            level++;
        return level;
    }

    /// <summary>
    /// The unlocks still ahead of the given level, the next one first: the reward at index i is
    /// unlocked on reaching level i + 1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<RelationshipUnlock> GetLevelUnlocks(int level)
    {
        List<RelationshipUnlock> unlocks = new List<RelationshipUnlock>();
        for (int i = level; i < relationshipRewards.Count; i++)
            unlocks.Add(new RelationshipUnlock { relationshipRewards = new[] { relationshipRewards[i] } });
        return unlocks;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int[] GetSidequestCount()
    {
        // The sidequests among the rewards: { completed, in all }.
        int completed = 0;
        int total = 0;
        foreach (RelationshipReward reward in relationshipRewards)
        {
            if (!reward.IsSidequest())
                continue;
            total++;
            if (reward.rewardSidequest != null && reward.rewardSidequest.HasBeenCompleted())
                completed++;
        }
        return new[] { completed, total };
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CompletedAllSideQuests()
    {
        int[] count = GetSidequestCount();
        return count[0] >= count[1];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int[] GetRewardCount(string actorID)
    {
        // The rewards the actor's relationship XP has reached: { unlocked, in all }.
        int xp = 0;
        if (GameDataManager.relationships != null && GameDataManager.relationships.TryGetValue(actorID, out RelationshipStats stats))
            xp = stats.relationshipXP;
        int unlocked = 0;
        foreach (RelationshipReward reward in relationshipRewards)
        {
            if (reward.xpValue <= xp)
                unlocked++;
        }
        return new[] { unlocked, relationshipRewards.Count };
    }
}
