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
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsDialogue()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsSidequest()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsRazReward()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsMikeyReward()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsMemory()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetDisplayText()
    {
        throw null;
    }
}
