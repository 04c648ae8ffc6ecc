/*
 * Serializable description of one reward. A RewardType enum names the kind, next to fields for a
 * dialogue string, a LevelData sidequest and two ItemData. The Is* and UsesDialogue methods answer
 * bool questions about the reward, and GetDisplayText returns a string for it.
 */
using UnityEngine;
using UnityEngine.Serialization;



[System.Serializable]
public class RelationshipReward
{
    /// <summary>
    /// Unity stores enums by their integer values, so changing a number here remaps every saved
    /// reward. The gaps of 10 let new kinds go between existing ones without renumbering.
    /// </summary>
    public enum RewardType
    {
        /// <summary>
        /// Implicitly 0, so a newly created reward starts as Unassigned.
        /// </summary>
        Unassigned,
        Dialogue = 10,
        Sidequest = 20,
        RazReward = 30,
        MikeyReward = 40,
        Memory = 50,
        Portal = 60,
        GenericGift = 70,
    }
    public RewardType reward;
    public string rewardDialogue;
    /// <summary>
    /// FormerlySerializedAs makes values saved under the name in the attribute load into
    /// rewardSidequest. Removing it would drop those values from assets still stored under that
    /// name.
    /// </summary>
    [FormerlySerializedAs ("rewardSideqeust")]
    public LevelData rewardSidequest;
    public ItemData mikeyRewardItem;
    public ItemData razRewardItem;
    public string refID;      // Name of what the reward unlocks (dialogue, gift)
    public int xpValue;       // Relationship XP at which the reward unlocks

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool UsesDialogue()
    {
        return !string.IsNullOrEmpty(rewardDialogue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsDialogue()
    {
        return reward == RewardType.Dialogue;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsSidequest()
    {
        return reward == RewardType.Sidequest;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsRazReward()
    {
        return reward == RewardType.RazReward;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsMikeyReward()
    {
        return reward == RewardType.MikeyReward;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsMemory()
    {
        return reward == RewardType.Memory;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetDisplayText()
    {
        // The name of what the reward unlocks: the sidequest's level, the character's item, else its reference.
        if (IsSidequest() && rewardSidequest != null)
            return rewardSidequest.levelDisplayName;
        if (IsRazReward() && razRewardItem != null)
            return razRewardItem.GetName();
        if (IsMikeyReward() && mikeyRewardItem != null)
            return mikeyRewardItem.GetName();
        return refID;
    }
}
