/*
 * Records one campaign's progress for JSON saves: unlock state, farthest mission, a new-sidequest
 * flag and an optional objective text override. Getter and setter methods wrap the underscore
 * fields. campaignData is looked up from GameData by campaignID on each read and is kept out of
 * the JSON. SetFarthestMission can refresh the new-sidequest flag from campaign data and can
 * autosave.
 */
using UnityEngine;
using System;

using Newtonsoft.Json;
using System.Runtime.CompilerServices;

[Serializable]
public class CampaignStats
{
    public bool _campaignUnlocked = false;
    public bool _newSidequestsAvailable = false;
    public bool _overrideObjectiveExists = false;
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public string _overrideObjectiveString = "";
    public int _farthestMission = 0;

    public string name;
    public string campaignID;
    public bool active;
    public MissionStats[] missions;

    /// <summary>
    /// Excluded from JSON because it is derived; returns null when GameData is not loaded.
    /// </summary>
    [JsonIgnore]
    public CampaignData campaignData => GameData.instance != null ? GameData.instance.GetCampaign(campaignID) : null;

    ////////////////////////////////////////////////////////////
    /// IsCampaignUnlocked()
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsCampaignUnlocked()
    {
        return _campaignUnlocked;
    }

    ////////////////////////////////////////////////////////////
    /// AreNewSidquestsAvailable()
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool AreNewSidequestsAvailable()
    {
        return _newSidequestsAvailable;
    }

    ////////////////////////////////////////////////////////////
    /// SetNewSidquestsAvailable(val)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetNewSidequestsAvailable(bool val)
    {
        _newSidequestsAvailable = val;
    }

    /// <summary>
    /// Is there an override objective for this campaign?
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool DoesOverrideObjectiveExist()
    {
        return _overrideObjectiveExists;
    }
    /// <summary>
    /// Alice's current objective string
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetOverrideObjectiveString()
    {
        return _overrideObjectiveString;
    }

    ////////////////////////////////////////////////////////////
    /// GetFarthestMission()
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetFarthestMission()
    {
        return _farthestMission;
    }

    ////////////////////////////////////////////////////////////
    /// SetFarthestMission(value, checkForNewContent)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetFarthestMission(int value, bool checkForNewContent, bool saveGame = true)
    {
        // The refresh targets SaveManager's current campaign, not necessarily this record, and
        // stores there the result of that campaign's AreNewSidquestsAvailable.
        _farthestMission = value;

        if (checkForNewContent)
        {
            SaveManager.instance.currentCampaign.SetNewSidequestsAvailable(
                SaveManager.instance.currentCampaign.campaignData.AreNewSidquestsAvailable());
        }

        // Saves only when autosave is on and the caller has not passed false for saveGame.
        if (SaveManager.instance.autosaveEnabled && saveGame)
        {
            SaveManager.SaveGame();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetOverrideObjective(string newObjective)
    {
        _overrideObjectiveExists = true;
        _overrideObjectiveString = newObjective;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearOverrideObjective()
    {
        // Only the flag is cleared. The old text stays, and GetOverrideObjectiveString keeps
        // returning it until SetOverrideObjective replaces it.
        _overrideObjectiveExists = false;
    }
}
