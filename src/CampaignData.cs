/*
 * Describes one campaign: its ID and display name, its ordered missions, its characters and the
 * values for its button on the campaign screen. The static instance uses a saved index to pick the
 * campaign being played from GameData. UpdateLockStateWithCooldownTimers rebuilds unlockedMissions
 * from the player's medals. The lookups search missions by ID or by levelID. Three passes work on
 * the newContent flags of each mission's memories: the two Are... checks report unviewed memories,
 * and MarkSidequestsViewed clears most of those flags.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Adds an Alice/Campaign Data entry to the editor's Create menu, so new campaign assets can be
/// made there.
/// </summary>
[CreateAssetMenu(fileName = "campaigndata.asset", menuName = "Alice/Campaign Data")]
public class CampaignData : ScriptableObject, MissionSelector.IContentProvider
{
    public string campaignID;
    public string campaignDisplayName;
    /// <summary>
    /// Every scan below walks missions in this order, so GetMission and GetMissionData return the
    /// first match.
    /// </summary>
    public List<MissionData> missionData;
    public HubContentData hubContentRepeating;


    /// <summary>
    /// Unity stores enum fields by number, so saved assets hold the explicit 10 and 20; renumbering
    /// changes what existing assets read back.
    /// </summary>
    public enum CampaignType
    {
        MainQuest = 10,
        Sidequest = 20
    }
    public CampaignType campaignType;

    /// <summary>
    /// Starts as an empty array because GetCharacter calls Array.Find, which rejects a null array.
    /// </summary>
    public CharacterData[] characters = new CharacterData[0];

    // Campaign button art, and its height and tilt on the campaign screen while the progression
    // system shows it active or inactive.
    public Sprite campaignSprite;
    public bool progressionSystemActive;
    public float progressionActiveCampaignHeight;
    public float progressionActiveCampaignRotation;
    public float progressionInactiveCampaignHeight;
    public float progressionInactiveCampaignRotation;

    public string ID => campaignID;

    // The campaign being played (PlayerPrefs CAMPAIGN), else the first.
    public static CampaignData instance
    {
        get
        {
            // Example: with three campaigns, a saved CAMPAIGN of 5 or -1 falls back to index 0,
            // and so does a missing key. The property returns null when GameData is absent or
            // holds no campaigns.
            GameData d = GameData.instance;
            if (d == null || d.campaigns.Count == 0) return null;
            int i = PlayerPrefs.GetInt("CAMPAIGN", 0);
            return d.campaigns[i >= 0 && i < d.campaigns.Count ? i : 0];
        }
    }

    /// <summary>
    /// Matches on MissionData.ID, while GetMissionData matches on levelID. Returns null when
    /// nothing matches.
    /// </summary>
    public MissionData GetMission(string missionID) => missionData.Find(m => m.ID == missionID);

    // Missions whose medal requirement the player's medals meet.
    public List<MissionData> unlockedMissions = new List<MissionData>();

    // Power charges (power user prefs) waive the medal requirement.
    public void UpdateLockStateWithCooldownTimers()
    {
        // The medal count is 0 when GameData is not loaded, so only missions that need no medals
        // unlock.
        int medals = GameData.instance != null ? GameData.instance.GetNumLevelsCompeleted() : 0;
        bool charged = GameDataManager.powerPrefs != null && GameDataManager.powerPrefs.PowerCharges > 0;
        // Example: with 4 medals and missions requiring 0, 3 and 5, the first two unlock; with any
        // power charge, all three do. The list is replaced rather than changed, so references to
        // the old list keep its old contents.
        unlockedMissions = missionData.FindAll(m => charged || medals >= m.requiredMedals);
    }

    /// <summary>
    /// Builds a new array on each access.
    /// </summary>
    public MissionData[] missions => missionData.ToArray();

    public CharacterData GetCharacter(string characterID) => System.Array.Find(characters, c => c.ID == characterID);

    /// <summary>
    /// The enum member's name must equal the character's ID string.
    /// </summary>
    public CharacterData GetCharacter(CharacterData.CharacterID characterID) => GetCharacter(characterID.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MissionData GetMissionData(string id)
    {
        // Linear scan on levelID: the first match wins, and the result is null when none matches.
        foreach (MissionData data in missionData)
        {
            if (data.levelID == id)
            {
                return data;
            }
        }

        return null;
    }


    ////////////////////////////////////////////////////////////
    /// AreNewSidquestsAvailable()
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool AreNewSidquestsAvailable()
    {
        // Only sidequest campaigns can report new sidequests; main quests return false at once.
        if (campaignType != CampaignType.Sidequest)
        {
            return false;
        }

        // A mission counts only if it is complete and its trigger has been played, or it has no
        // trigger. Its hub memories and the first memory of each vdlHubContent entry are then
        // checked for newContent.
        foreach (MissionData mission in missionData)
        {
            // ignore sidequests that have not had their triggers played or are not complete
            if (mission.missionTriggerData != null &&
                 !SaveManager.HasBeenPlayed(mission.missionTriggerData.saveKey))
            {
                continue;
            }

            if (!SaveManager.IsMissionComplete(mission.levelID))
            {
                continue;
            }

            // has unviewed memories in hub
            if (mission.hubContent != null)
            {
                if(mission.hubContent.memories.Length > 0)
                {
                    if(mission.hubContent.memories[0].newContent == true)
                    {
                        return true;
                    }
                }

                foreach (var memory in mission.hubContent.memories)
                {
                    if (memory.newContent)
                    {
                        return true;
                    }
                }

                foreach (var vdlHub in mission.vdlHubContent)
                {
                    if (vdlHub.memories[0].newContent == true)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    ////////////////////////////////////////////////////////////
    /// AreNewMemoriesAvailable()
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool AreNewMemoriesAvailable()
    {
        // Unlike AreNewSidquestsAvailable, this ignores campaign type, triggers and completion,
        // and it also checks the hub's storyNode memories. vdlHubContent is read only when
        // hubContent is set.
        foreach (MissionData mission in missionData)
        {
            // has unviewed memories in hub
            if (mission.hubContent != null)
            {
                foreach (var memory in mission.hubContent.memories)
                {
                    if (memory.newContent)
                    {
                        return true;
                    }
                }

                foreach (var memory in mission.hubContent.storyNode.memories)
                {
                    if(memory.newContent)
                    {
                        return true;
                    }
                }

                foreach (var vdlHub in mission.vdlHubContent)
                {
                    if (vdlHub.memories[0].newContent == true)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    ////////////////////////////////////////////////////////////
    /// MarkSidequestsViewed()
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MarkSidequestsViewed()
    {
        // Clears newContent on hub memories, on the first memory and the memory of each
        // vdlHubContent entry, and on every levelData memory; levelData memories are cleared even
        // when hubContent is null. storyNode memories are left as they are, so
        // AreNewMemoriesAvailable can still return true afterwards.
        foreach (MissionData mission in missionData)
        {
            // mark each hub content memory as viewed
            if (mission.hubContent != null)
            {
                foreach (var memory in mission.hubContent.memories)
                {
                    if (memory.newContent)
                    {
                        memory.newContent = false;
                    }
                }

                foreach (var vdlHub in mission.vdlHubContent)
                {
                    if (vdlHub.memories[0].newContent == true)
                    {
                        vdlHub.memories[0].newContent = false;
                        vdlHub.memory.newContent = false;
                    }
                }
            }

            foreach (StoryMemoryData storyMemoryData in mission.levelData.memories)
            {
                storyMemoryData.newContent = false;
            }
            
        }
    }
}
