using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System;
using UnityEngine.SceneManagement;




#if UNITY_EDITOR
using UnityEditor;
#endif

////////////////////////////////////////////////////////////////
/// CheatCodes
/// Cheat codes that get filled out by the programmers.
/// CheatCodes are a hidden way for programmers and testers to
/// change behavior in the game to help out with testing and
/// development.
///
/// IMPORTANT NOTES DO NOT IGNORE
/// 
/// * All cheat functions should have a C# attribute to prevent the 
/// C# compiler from inlining the code.
///		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]


public static class GS
{
    public static bool playIntroAnimation;
    public static bool critsEnabled;
    public static int critHealthBuff;
    public static bool cardsCanOverstockAmmo;
    public static bool bulletParrySpeedBoost;
    public static bool katanaParrySpeedBoost;
    public static bool ammoCardsPrioritizeGuns;
    public static bool showFireballAttitudeIndicator;
    public static bool showFPSCounter;
    public static bool unlockLevels;
    public static bool replayDialogues;
    public static bool replayCardShowcases;
    public static bool showCardShowcasesInEditor;
    public static int forceMedalCount;
    public static bool savingAllowed;
    public static bool levelRushUnlockedOverride;
    public static bool debugPlayLevelFromArchive;
    public static bool forceUnlockArchive;
    public static bool recordMode;
    public static bool simulateSwitch;
    public static bool dialogueDebug;

    #region THE FUNCTIONS

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PlayCredits()
    {
        StoryManager.StartCredits();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetPerformanceMode(int mode)
    {
        AliceQualityManager.ChangeQuality(mode);
    }

  

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void GenerateGiftReport()
    {
        PlayerGifts.GenerateReport();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LockOn(bool enable)
    {
        PlayerLockOn.instance.enabled = enable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Sauce(bool enable)
    {
        PlayerSauce.instance.enabled = enable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void GenerateGiftReportActor(string actorID)
    {
        PlayerGifts.GenerateReportActor(actorID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetDebugPlayFromArchive(bool archive)
    {
        debugPlayLevelFromArchive = archive;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLanguage(string language)
    {
        LocalizationManager.UpdateLocale(language);
    }
    /// <summary>
    /// This function moves Red 2 to the next mission 
    /// (if he is loaded, say by sitting in a hub)
    /// Example calls: GS.AdvanceRed2();
    /// </summary>
    /// <returns>void</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AdvanceRed2()
    {
        if (StoryWorldSubsystem.instance is StoryWorldSubsystem storyWorldSubsystem)
        {
            if (storyWorldSubsystem.GetWorldSubsystemLevelObjectActor("Red 2") is Actor actor)
            {
                actor.storyNode = null;
                NPC_AI ai = actor.ai as NPC_AI;
                ai._storyUnlocked = false;
            }
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CheatUnlockLevelRush()
    {
        LevelRush.UnlockLevelRush(LevelRush.LevelRushType.RedRush);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CheatUnlockWhiteRush()
    {
        LevelRush.UnlockLevelRush(LevelRush.LevelRushType.WhiteRush);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CheatUnlockHellRush()
    {
        LevelRush.UnlockLevelRush(LevelRush.LevelRushType.VioletRush);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ModifyTopPerformerTickets(int delta)
    {
        if (StoryWorldSubsystem.instance is StoryWorldSubsystem storyWorldSubsystem)
        {
            if (storyWorldSubsystem.GetWorldSubsystemLevelObjectActor("TopPerformer") is Actor actor)
            {
                TopPerformerLocation.instance.ModifyTickets(delta);
            }
        }
    }
    
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ShowRelationshipStatus()
    {            
        if (StoryWorldSubsystem.instance is StoryWorldSubsystem storyWorldSubsystem)
        {
            foreach(StoryNode storyNode in storyWorldSubsystem.storyNodes)
            {
                if(storyNode.dialogueData != null)
                {
                    DebugService.Log(DebugLogChannel.Dialogue, storyNode.gameObject.name + ", disposition: " + storyNode.dialogueData.dialogueState.relationshipLevel);
                }
                else
                {
                    DebugService.Log(DebugLogChannel.Dialogue, storyNode.gameObject.name + ", disposition: 0");
                }
                
            }
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DialogueDebug(bool show)
    {
        AliceDialogue.debugDialogues = show;
    }
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ToggleFramerateCap()
    {
        VSyncController.ToggleFramerateCap();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ToggleRecordMode()
    {
        VSyncController.ToggleRecordMode();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CollectGift(string actorID, int numGifts)
    {
        if (StoryWorldSubsystem.instance is StoryWorldSubsystem storyWorldSubsystem)
        {
            if (storyWorldSubsystem.GetWorldSubsystemLevelObjectActor(actorID) is Actor actor)
            {
                if (actor is ChestPickupActor chest)
                {
                    chest.gridPosition.AssignUniqueId(chest);
                    PlayerGifts.CollectGift(chest.gridPosition.uniqueHashID, numGifts);
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CollectAllGifts()
    {
        PlayerGifts.CollectAllGifts();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ToggleFPSCounter()
    {
        showFPSCounter = !showFPSCounter;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnlockAllMemories()
    {
        var campaigns = CampaignRepo.Instance.GetAllCampaignData();
        foreach (var campaign in campaigns)
        {
            foreach (var missionData in campaign.missionData)
            {
                if (missionData.hubContent != null)
                {
                    missionData.hubContent.ShowAllMemories(true);

                    foreach (var memory in missionData.hubContent.memories)
                    {
                        StoryMemoryManager.SetMemoryInHubDisplayed(missionData.levelID, memory.memoryID);
                    }

                    foreach (var vdlHub in missionData.vdlHubContent)
                    {
                        vdlHub.ShowAllMemories(true);

                        foreach (var memory in vdlHub.memories)
                        {
                            StoryMemoryManager.SetMemoryInHubDisplayed(missionData.levelID, memory.memoryID);
                        }
                    }
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void MaxRelationships()
    {
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Abby, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Lulu, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Genie, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Yorme, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Rumiko, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Black, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Galleria, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Mercy, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Sunny, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Mikey, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Jack, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Yuki, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Kayenne, 100);
        RelationshipUtility.SetHitGirlWriterDisposition(GirlProfile.GirlID.Nidhogg, 100);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void TestAlert(bool test)
    {
        cg_Alert.instance.testingMode = test;
        cg_Alert.instance.doTheBlink = test;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetUnlockArchive(bool val)
    {
        forceUnlockArchive = val;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetActiveScene(int index)
    {
        SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(index));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetMedalCount(int newMedalCount)
    {
        forceMedalCount = newMedalCount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetOverrideObjective(string newObjective)
    {
        if (SaveManager.GetGameDataCurrentMission() is MissionData mission)
        {
            if (mission.campaign is CampaignData campaign)
            {
                if (CampaignRepo.Instance.GetCampaignStats(campaign) is CampaignStats stats)
                {
                    stats.SetOverrideObjective(newObjective);
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ClearOverrideObjective()
    {
        if (SaveManager.GetGameDataCurrentMission() is MissionData mission)
        {
            if (mission.campaign is CampaignData campaign)
            {
                if (CampaignRepo.Instance.GetCampaignStats(campaign) is CampaignStats stats)
                {
                    stats.ClearOverrideObjective();
                }
            }
        }
    }

      [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetHubVar( string varName, int value)
    {
        StoryManager.SetHubVar(varName, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void GetHubVar(string varName)
    {
        StoryManager.GetHubVar(varName);
        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetRespawnerDelay(float delay)
    {
        MonkiBonusBarrelSpawn.SetDebugRespawnDelay(delay);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCritHealthBuff(int buff)
    {
        critHealthBuff = buff;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCrits(bool crits)
    {
        critsEnabled = crits;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetShowCardShowcases(bool show)
    {
        showCardShowcasesInEditor = show;
    }
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetHud(bool show)
    {
        UIManager.Instance.GetTopCanvas().enabled = show;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ListDialogues()
    {
        if (GameController.Instance != null)
        {
            if (StoryManager.instance != null)
            {
                HubDialogue[] dialogues = Resources.FindObjectsOfTypeAll<HubDialogue>();
                foreach (HubDialogue dialogue in dialogues)
                {
                    DebugService.Log(DebugLogChannel.Cheats, dialogue.id, null);
                }
            }
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PlayDebugDialogue(string id)
    {
        if (GameController.Instance != null)
        {
            if (StoryManager.instance != null)
            {
                HubDialogue[] dialogues = Resources.FindObjectsOfTypeAll<HubDialogue>();
                foreach (HubDialogue dialogue in dialogues)
                {
                    if(dialogue.id == id)
                    {
                        DialogueLibrary dl = GameController.Instance.dialogueLibrary;
                        HubDialogue previousDialogue = dialogue;
                        HubDialogue dialogueToPlay = dialogue;
                        if (previousDialogue != null && previousDialogue.nextDialogue != null && previousDialogue.nextDialogue is HubDialogue)
                        {
                            dialogueToPlay = previousDialogue.nextDialogue as HubDialogue;
                        }
                        if (dl.GetPlayedStatus(dialogueToPlay.id) == false || replayDialogues)
                        {
                            Coroutine c = StaticCoroutine.Start(DebugDialogueCoroutine(dialogueToPlay));
                        }
                        
                    }
                }
            }
        }

        IEnumerator DebugDialogueCoroutine(HubDialogue dialogue)
        {
            MainMenu.Instance().PlayDialogue(dialogue.id, () => dialogue.isComplete = true);
            yield return new WaitUntil(() => dialogue.isComplete == true);
            DebugService.Log(DebugLogChannel.Dialogue, "HubDialogue " + dialogue.id + " completed.");
            Debug.Log("HubDialogue " + dialogue.id + " completed.");
            yield return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetReplayCardShowcases(bool replay)
    {
        replayCardShowcases = replay;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetReplayDialogues(bool replay)
    {
        replayDialogues = replay;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Damage(int dmg)
    {
        if (Player.instance != null) Player.instance.health -= dmg;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void GetStoryStatus()
    {
        if (SaveManager.GetGameData() != null)
        {
            DebugService.Log(DebugLogChannel.Cheats, SaveManager.GetGameData().finishedCinematics);
            DebugService.Log(DebugLogChannel.Cheats, SaveManager.GetGameData().finishedMissions);
            DebugService.Log(DebugLogChannel.Cheats, SaveManager.GetGameData().unlockedCampaigns);
        }
        else
        {
            DebugService.Log(DebugLogChannel.Cheats, "GameData not yet loaded.");
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void StartMission()
    {
        if (SaveManager.GetGameData() != null)
        {
            if (SaveManager.GetGameDataCurrentMission() != null)
            {
                MissionData mission = SaveManager.GetGameDataCurrentMission();
                MissionManager.instance.StartMission(mission);
            }
        }
        else
        {
            DebugService.Log(DebugLogChannel.Cheats, "GameData not yet loaded.");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AcceptNewMission()
    {
        StoryManager.instance.LaunchHit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void EquipSidearm(string newSidearm)
    {
        CardData newSidearmCard = null;
        foreach (var sidearm in GameData.instance.stowawayDeck.cards)
        {
            if (sidearm != null && sidearm.name.Contains(newSidearm))
            {
                newSidearmCard = sidearm;
                break;
            }
        }
        GameData.instance.EquipSidearm(newSidearmCard);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetMoney(int newMoney)
    {
        if (SaveManager.GetGameData() != null)
        {
            SaveManager.GetGameData().moneyHit = newMoney;
        }
        else
        {
            DebugService.Log(DebugLogChannel.Cheats, "GameData not yet loaded.");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetMoneySidequest(int newMoney)
    {
        if (SaveManager.GetGameData() != null)
        {
            SaveManager.GetGameData().moneyCheckback = newMoney;
        }
        else
        {
            DebugService.Log(DebugLogChannel.Cheats, "GameData not yet loaded.");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetMoneyLore(int newMoney)
    {
        if (SaveManager.GetGameData() != null)
        {
            SaveManager.GetGameData().moneyLore = newMoney;
        }
        else
        {
            DebugService.Log(DebugLogChannel.Cheats, "GameData not yet loaded.");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCurrentSidearm(string cardID)
    {
        if (cardID != null)
        {
            CardData newSidearm = CardRepo.Instance.GetCard(cardID);
            GameData.instance.EquipSidearm(newSidearm);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CardList()
    {
        // Load all the Card objects in the project.
        CardData[] cards = Resources.FindObjectsOfTypeAll<CardData>();

        // Loop over all the cards and show their globalIDs.
        int count = 0;
        foreach (CardData card in cards)
        {
            DebugService.Log(DebugLogChannel.Cheats, card.globalID);
            count++;
        }

        // Show how many cards there are.
        DebugService.Log(DebugLogChannel.Cheats, "Cards: " + count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AddCard(string cardID)
    {
        CardData card = GetCard(cardID);

        if (card != null)
        {
            // We will only add it to the debug deck.
            GameData.instance.debugDeck.cardCopies.Add(new CardCopyData() { data = card });
        }

        // Allows us to try to match partial cardIDs.
        CardData GetCard(string id)
        {
            // Load all the Card objects in the project.
            CardData[] cards = Resources.FindObjectsOfTypeAll<CardData>();

            foreach (CardData candidate in cards)
            {
                if (candidate.globalID.Contains(id) == true )
                {
                    return candidate;
                }
            }
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Save()
    {
        if (SaveManager.instance != null)
        {
            SaveManager.SaveGame();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCurrentMission(string idCampaign, string idMission)
    {
        MissionData data = CampaignRepo.Instance.GetMissionInCampaign(idCampaign, idMission);
        CampaignMap.LoadMission(data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnlockLevels(bool unlock)
    {
        unlockLevels = unlock;
    }

  
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnlockAll(bool saveGame)
    {
        if(StoryWorldSubsystem.instance != null)
        {
            foreach (StoryNode storyNode in StoryWorldSubsystem.instance.storyNodes)
            {
                if(storyNode.dialogueData != null)
                {
                    storyNode.dialogueData.dialogueState.SetRelationshipLevel(50);
                }
            }
        }
        
        Debug.Log("You cheater.");
        PlayerGifts.CollectAllGifts();
        if (saveGame)
        {
            Save();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnlockAllmostAll(bool saveGame)
    {
        if (StoryWorldSubsystem.instance != null)
        {
            foreach (StoryNode storyNode in StoryWorldSubsystem.instance.storyNodes)
            {
                if (storyNode.dialogueData != null)
                {
                    storyNode.dialogueData.dialogueState.SetRelationshipLevel(50);
                }
            }
        }

        
        Debug.Log("Are you trying to cheat?");
        PlayerGifts.CollectAllGifts();
        if (saveGame)
        {
            Save();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
     public static void DeleteSave()
     {
        SaveManager.DeleteSaveGame();
        GameData newData = new GameData();
        SaveManager.instance.UpdateGameData(newData);
        StoryWorldSubsystem.instance.OnSaveNode();

        GameController.Instance.ChangeState(GameController.InternalState.TitleScreen);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteSaveAndLevelRush()
    {
        LevelRush.OnQuitLevelRush();
        CampaignRepo.Instance.SetFarthestMission(0, false);
        DeleteSave();
    }

    /// <summary>
    /// Wins the level we're in progress, simulating the victory condition
    /// and transitioning to a victory state, where we'll see the new Victory Screen.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void WinLevel()
    {
        GoalConditionVictory.SimulateWinning();
        
    }

    /// <summary>
    /// Wins the level we're in progress and ends the mission in dev mode.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void WinLevelDev()
    {
        WinLevel();
        VictoryService.EndMissionDevMode();

    }

    /// <summary>
    /// Wins the level we're in progress, simulating the victory condition
    /// with the given medal.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void WinLevelMedal(int medal)
    {
        GoalConditionVictory.SimulateWinning(medal);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void TeleportPlayer(string teleportGoal)
    {
        GlobalDestination goal = GlobalDestinations.instance.GetDestinationByID(teleportGoal);

        if (goal != null)
        {
            MovementPathfinder.instance.SetPartyLocation(goal);
        }
        else
        {
            Debug.LogWarning("Global Destination " + teleportGoal + " not found");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Level(string levelID)
    {
        // For playing missions/levels from the archive.
        GameController.Instance.LoadLevel(levelID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LevelList()
    {
        // Load all the MissionData files
        MissionData[] missions = Resources.FindObjectsOfTypeAll<MissionData>();

        // Loop over all the missions and show their IDs.
        int count = 0;
        string debugMessage;
        foreach (MissionData mission in missions)
        {
            debugMessage = mission.campaign.campaignID + " / " + mission.levelID;
            Debug.Log(debugMessage);
            count++;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ToggleSavingAllowed(bool newVal)
    {
        savingAllowed = newVal;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void MouseSensitivity(float sensitivity)
    {
        InputSettings.SetMouseSensitivity(sensitivity);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void JoystickSensitivity(float sensitivity)
    {
        InputSettings.SetJoystickSensitivity(sensitivity);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Kill()
    {
        PlayerDamage.instance.TakeDamageItemTest();
    }


    #endregion
}
