/*
 * The player's progress as the menus read it: whether a game has started, the checkpoint of
 * the level in progress, the player's custom data (the quest under way), whether the level is a
 * sidequest, the campaign, checkpoint count, tutorial completion, how often each dialogue has
 * been seen, and where the player is on the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public class PlayerCustomData
    {
        public object quest;
    }

    static PlayerData s_instance;
    public bool _gameStarted;
    public object _levelCheckpointData;
    public PlayerCustomData _customData = new PlayerCustomData();
    public bool _isSideQuest;
    public string _campaignID = MainMenu.MAINQUEST_CAMPAIGN_ID;
    public int _checkpointCount;
    public bool _lastTutorialLevelComplete;
    public Dictionary<string, int> _dialogueTimesAccessed = new Dictionary<string, int>();
    // Where the player is: the map level last visited, whether a level is loading, whether the
    // intro is running, whether the notebook is open, and which maps (lobby, office) were opened.
    public int LastMapLevel;
    public bool LoadingLevel;
    public bool IsInIntro;
    public bool BookOpened;
    public bool LobbyMap;
    public bool OfficeMap;

    public static PlayerData Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<PlayerData>();
        return s_instance;
    }

    public bool GetGameStarted() => _gameStarted;
    public object GetLevelCheckpointData() => _levelCheckpointData;
    public void SetLevelCheckpointData(object checkpoint) => _levelCheckpointData = checkpoint;
    public PlayerCustomData GetPlayerCustomData() => _customData;
    public void SetIsSideQuest(bool isSideQuest) => _isSideQuest = isSideQuest;
    public string GetCampaignID() => _campaignID;
    public void SetCheckpointCount(int count) => _checkpointCount = count;
    public void SetLastTutorialLevelComplete(bool complete) => _lastTutorialLevelComplete = complete;

    // Times the dialogue has been seen; the default when it never has.
    public int GetDialogueAsTimesAccessed(string dialogueID, int defaultValue)
    {
        return _dialogueTimesAccessed.TryGetValue(dialogueID, out int times) ? times : defaultValue;
    }
}
