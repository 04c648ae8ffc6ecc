using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using eToile;
using TMPro;
using Ink.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Fungus;
using Global;

public class MenuScreenDialogue : MenuScreen
{
    public MenuDialogueStage _stage;

    public TextAsset debugStory;
    public Story _story;
    public Story CurrentStory { get { return _story; } }
    public bool _hideFFButton = false;

    public GameObject ffButtonHolder;
    public GameObject ffButton_stateOn;
    public GameObject ffButton_stateOff;
    
    public GameObject ffOverlay;

    public UIPillarBox pillarBox;
    
    public void Update()
    {
        bool autoHidePillarBox = ffOverlay && ffOverlay.activeInHierarchy || (GameplayController._instance && !GameplayController._instance.customCameraController.currentCameraBehavior.IsZoomedOut());

        pillarBox.ManualUpdate(autoHidePillarBox);
    }
    
    #region Constants
    
    public const string VAR_ID_MONEY = "money"; //Kitty
    public const string VAR_ID_MEDALS = "medals"; //Alex
    public const string VAR_ID_MONEY_LORE = "money_lore"; //Rei
    public const string VAR_ID_CURRENT_MISSION = "current_mission";
    public const string VAR_ID_CONFESSIONAL_PASSWORD = "confessional_password";
    public const string VAR_ID_CONFESSIONAL_UNLOCKED = "confessional_unlocked";
    public const string VAR_ID_MEDALS_FOR_NEXT_MISSION = "medals_for_next_mission";
    public const string VAR_ID_MONEY_LORE_FOR_NEXT_UNLOCK = "money_lore_for_next_unlock";
    public const string VAR_ID_NUM_TOP_PERFORMER_TICKETS = "top_performer_tickets";
    public const string VAR_ID_RANK = "neon_rank";
    public const string VAR_ID_RANK_FOR_NEXT_MISSION = "neon_rank_for_next_mission";

    public const string CMD_EMOTE = "emote";
    public const string CMD_ACTORS = "cast";
    public const string CMD_LOCATION = "location";
    public const string CMD_REACTION = "reaction";
    public const string CMD_EMOTE_FX = "emoteFX";
    public const string CMD_ACTOR_MODE = "mode";
    public const string CMD_PLAY_SFX = "PLAY_SFX";
    public const string CMD_STOP_SFX = "STOP_SFX";
    public const string CMD_PLAY_MUSIC = "PLAY_MUSIC";
    public const string CMD_STOP_MUSIC = "STOP_MUSIC";
    public const string CMD_PAUSE_MUSIC = "PAUSE_MUSIC";
    public const string CMD_UNPAUSE_MUSIC = "UNPAUSE_MUSIC";
    public const string CMD_STOP_AMBIENCE = "STOP_AMBIENCE";
    public const string CMD_START_AMBIENCE = "START_AMBIENCE";
    public const string CMD_WAIT_SECONDS = "WAIT";
    public const string CMD_SHOW_ITEM = "SHOW_ITEM";
    public const string CMD_HIDE_ITEM = "HIDE_ITEM";
    public const string CMD_GIVE_ITEM = "GIVE_ITEM";
    public const string CMD_SHOW_EFFECT = "SHOW_EFFECT";
    public const string CMD_SET_HUB_VAR = "SET_HUB_VAR";
    public const string CMD_MODIFY_MONEY = "MODIFY_MONEY";
    public const string CMD_PLAY_MISSION = "PLAY_MISSION";
    public const string CMD_CLEAR_DIALOGUE = "CLEAR_DIALOGUE";
    public const string CMD_ACCEPT_MISSION = "ACCEPT_MISSION";
    public const string CMD_CHANGE_LOCATION = "CHANGE_LOCATION";
    public const string CMD_UNLOCK_MEMORIES = "UNLOCK_MEMORIES";
    public const string CMD_UNLOCK_BAR = "UNLOCK_BAR";
    public const string CMD_PLAY_NEXT_MEMORY = "PLAY_NEXT_MEMORY";
    public const string CMD_SET_EXIT_LOCATION = "SET_EXIT_LOCATION";
    public const string CMD_SHOW_BLACK_SCREEN = "SHOW_BLACK_SCREEN";
    public const string CMD_SHOW_BLACK_SCREEN_INSTANTLY = "SHOW_BLACK_SCREEN_INSTANTLY";
    public const string CMD_UNLOCK_NEXT_MEMORY = "UNLOCK_NEXT_MEMORY";
    public const string CMD_SHOW_CHARACTER_INTRO = "SHOW_CHARACTER_INTRO";
    public const string CMD_SHOW_FULLSCREEN_IMAGE = "SHOW_FULLSCREEN_IMAGE";
    public const string CMD_HIDE_FULLSCREEN_IMAGE = "HIDE_FULLSCREEN_IMAGE";
    public const string CMD_SHOW_MINICG = "SHOW_MINICG";
    public const string CMD_HIDE_MINICG = "HIDE_MINICG";
    public const string CMD_MODIFY_MONEY_SIDEQUEST = "MODIFY_MONEY_SIDEQUEST";
    public const string CMD_LEARN_CONFESSIONAL_PASSWORD = "LEARN_CONFESSIONAL_PASSWORD";
    public const string CMD_UNLOCK_ARCHIVE_FOR_LAST_MISSION = "UNLOCK_ARCHIVE_FOR_LAST_MISSION";
    public const string CMD_PURGE_RELATIONSHIP_POPUPS = "PURGE_RELATIONSHIP_POPUPS";
    public const string CMD_GIFT = "GIFT";
    public const string CMD_PLAY_SIDEQUEST = "PLAY_SIDEQUEST";
    public const string CMD_HIDE_CUTINS = "HIDE_CUTINS";
    public const string CMD_SET_DIALOGUE_BOX = "DIALOGUE_BOX";
    public const string CMD_SHOW_MEMORY_OVERLAY = "SHOW_MEMORY_OVERLAY";
    public const string CMD_HIDE_MEMORY_OVERLAY = "HIDE_MEMORY_OVERLAY";
    public const string CMD_SHOW_FREETIME_OVERLAY = "SHOW_FREETIME_OVERLAY";
    public const string CMD_SHOW_HEAVENLYDELIGHT_OVERLAY = "SHOW_HEAVENLYDELIGHT_OVERLAY";
    public const string CMD_SHOW_HOLY_OVERLAY = "SHOW_HOLY_OVERLAY";

    // Commands of the stage's "$command,...#" line prefixes (found with Contains, so "cast" for
    // the cast list comes before "actor" for one actor).
    public static string commandActive = "active";
    public static string commandActor = "actor";
    public static string commandActors = CMD_ACTORS;
    public static string commandBackground = "background";
    public static string commandCheckDelay = "delay";
    public static string commandEmote = CMD_EMOTE;
    public static string commandFreeTime = CMD_SHOW_FREETIME_OVERLAY;
    public static string commandHeavenlyDelight = CMD_SHOW_HEAVENLYDELIGHT_OVERLAY;
    public static string commandHoly = CMD_SHOW_HOLY_OVERLAY;
    public static string commandItem = CMD_SHOW_ITEM;
    public static string commandMiniCG = CMD_SHOW_MINICG;
    public static string commandReaction = CMD_REACTION;
    public static string commandThinking = "thinking_";
    public static string commandTriggerBeat = "beat";
    public static string commandVoiceLine = "voice";
    public static string commandWait = CMD_WAIT_SECONDS;

    public string _currentLocalizationKey;

    // The stage's dialogue text goes through its current dialogue box.
    public void ClearDialogue(bool animate = true)
    {
        if (_stage.CurrentDialogueBox != null)
            _stage.CurrentDialogueBox.ClearDialogue();
    }

    public void AssignKey(string localizationKey)
    {
        _currentLocalizationKey = localizationKey;
        if (_stage.CurrentDialogueBox != null && _stage.CurrentDialogueBox._dialogueText_Localized != null)
            _stage.CurrentDialogueBox._dialogueText_Localized.localizationKey = localizationKey;
    }

    public IEnumerator PrintNewText(string dialogueText)
    {
        return _stage.CurrentDialogueBox.ReadDialogueRoutine(dialogueText, _stage._voiceoverObject != null);
    }

    public bool IsWaiting()
    {
        return _stage.CurrentDialogueBox != null && _stage.CurrentDialogueBox.IsWaiting;
    }

    public string GetNameFromActorName(string actorName)
    {
        return LOC_DatabaseManager.instance.GetText("NAME." + actorName);
    }
    public const string CMD_MODIFY_TOP_PERFORMER_TICKETS = "MODIFY_TOP_PERFORMER_TICKETS";
    public const string CMD_CUTSCENE = "CUTSCENE";
    public const string CMD_SET_INSIGHT_PORTAL_ACTOR = "SET_INSIGHT_PORTAL_ACTOR";
    public const string CMD_CHOSE_ENDING_TRUE = "CHOSE_ENDING_TRUE";
    public const string CMD_CHOSE_ENDING_NORMAL = "CHOSE_ENDING_NORMAL";

    public bool displayWhenRelationshipIsMaxed = false;
    public const string CMD_MODIFY_RELATIONSHIP = "MODIFY_RELATIONSHIP";
    
    public const string FUNC_GETHUBVAR = "GETHUBVAR";
    
    #endregion

    #region Story

    public const string memoriesLocationID = "MEMORIES";

    public void PlayStory(string jsonString, string jumpKnot = "", Action onCompleteCallback = null)
    {
        _story = new Story(jsonString);
        SetGameVars(_story);

        if (jumpKnot != "")
        {
            _story.ChoosePathString(jumpKnot);
        }

        _storyRoutine = StartCoroutine(StoryRoutine(onCompleteCallback));
    }

    public float ffTimescale;
    public bool fastForward = false;

    public bool FastForwardActive()
    {
        return (fastForward && !_hideFFButton && !_stage._overlayPopup.IsPopupActive());
    }

    public Story SetGameVars(Story newStory)
    {
        //Set Globals
        newStory.variablesState["money"]                            = Hub._instance._vars._money;
        newStory.variablesState["medals"]                           = Hub._instance._vars._medals;
        newStory.variablesState["money_lore"]                       = Hub._instance._vars._moneyLore;
        newStory.variablesState["current_mission"]                  = Hub._instance._vars._GetMissionData().GetMissionID();
        newStory.variablesState["confessional_password"]            = Hub._instance._vars._confessionalPassword;
        newStory.variablesState["top_performer_tickets"]            = Hub._instance._vars._numTopPerformerTickets;
        newStory.variablesState["medals_for_next_mission"]          = Hub._instance._vars._GetMissionData().GetNextMedalThreshold();
        newStory.variablesState["money_lore_for_next_unlock"]       = Hub._instance._vars._GetMissionData().GetNextMoneyLoreThreshold();
        newStory.variablesState[VAR_ID_RANK]                        = Hub._instance._vars.NeonRank;
        newStory.variablesState[VAR_ID_RANK_FOR_NEXT_MISSION]       = Hub._instance._vars.NextRankThreshold;

        return newStory;
    }

    public Coroutine _storyRoutine;
    public bool _storyRunning;
    public bool _showcaseScreenActive = false;

    public bool GetIsStoryRunning()
    {
        return _storyRunning || _showcaseScreenActive;
    }
    
    public void OnShowcaseScreenClosed()
    {
        _showcaseScreenActive = false;
    }
    
    public bool IsPlayingCutscene { get { return _isPlayingCutscene; } }
    public bool _isPlayingCutscene = false;
    public WaitForSeconds standardWait = new WaitForSeconds(0.25f);
    
    public void OnFastForwardButtonToggled(bool silently = false)
    {
        fastForward = !fastForward;
        
        ffButton_stateOn.SetActive(fastForward);
        ffButton_stateOff.SetActive(!fastForward);
        
        if (!silently)
        {
            HUD._instance.audioSource.PlayOneShot(Hub._instance.cueFastForwardToggle.Resolve());
        }
    }

    public IEnumerator CutsceneRoutine(LocationCutsceneData cutsceneData)
    {
        if (cutsceneData && cutsceneData.hideDialogueWhileCutscene)
        {
            _isPlayingCutscene = true;
            
            LocationData currentLocationData = Hub._instance._CurrentLocationData();

            if (currentLocationData)
            {
                SetGuests(currentLocationData, true);
            }
        }

        yield return null;

        if (cutsceneData && cutsceneData.startDelay > 0f)
        {
            yield return new WaitForSeconds(cutsceneData.startDelay);
        }

        yield return Hub._instance.locationSystem.PausedLocationRoutine(cutsceneData);
        
        if (cutsceneData)
        {
            if (cutsceneData.hideDialogueWhileCutscene)
            {
                _isPlayingCutscene = false;
                
                LocationData currentLocationData = Hub._instance._CurrentLocationData();

                if (currentLocationData)
                {
                    SetGuests(currentLocationData, false);
                }

                if (Hub._instance.loadingIcons.activeInHierarchy)
                {
                    Hub._instance.loadingIcons.SetActive(false);
                }
            }
            
            if (cutsceneData.OnCompleteFlag != 0)
            {
                _story.variablesState[CutsceneFlags.VAR_NAME] = (int)_story.variablesState[CutsceneFlags.VAR_NAME] | (int)cutsceneData.OnCompleteFlag;
            }
        }
    }
    
    public IEnumerator ChangeLocationRoutine(string locationID, bool playNewLocationMusic)
    {
        yield return Hub._instance.ChangeLocation(locationID, playNewLocationMusic, false);
    }
    
    public IEnumerator StoryRoutine(Action onCompleteCallback)
    {
        yield return null; //Just wait a frame for things to settle... sigh.

        _stage._readLogPopup.ClearActions();

        _story.allowExternalFunctionFallbacks = true;

        #region External Functions

        _story.BindExternalFunction(FUNC_GETHUBVAR, (string arg1) =>
        {
            if (Hub._instance._vars.dialogueVars.TryGetValue(arg1, out bool result))
            {
                return result;
            }

            return false;
        });

        #endregion

        List<HubAction> actionsToRunAfterConversation = new List<HubAction>();
        
        bool waitforpopup = false;
        bool finishStory = false;

        void _OnHubActionChosen(HubAction action)
        {
            _stage._readLogPopup.RecordAction(Hub._instance.mapSys.GetItemName(action.interactable.mapItemDef));
            
            actionsToRunAfterConversation.Add(action);
        }
        
        void _OnHubActionChosenWithPopup(HubAction action)
        {
            waitforpopup = true;

            _stage._readLogPopup.RecordAction(Hub._instance.mapSys.GetItemName(action.interactable.mapItemDef));
            
            actionsToRunAfterConversation.Add(action);
        }
        
        _stage._cutscenePopup.ClearChoicesSystem();
        
        _stage._cutscenePopup.OnHubActionChosen += _OnHubActionChosen;
        _stage._cutscenePopup.OnHubActionChosenWithPopup += _OnHubActionChosenWithPopup;


        while (_story.canContinue)
        {
            _storyRunning = true;

            while (_story.canContinue)
            {
                if (!(fastForward && !_hideFFButton) && !_stage._dialoguePopup._completedSentence)
                {
                    yield return null;
                    continue;
                }
                
                ffTimescale = fastForward && !_hideFFButton ? 8f : 1f;

                string[] linesSplit = _story.Continue().Trim().Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                string eventText = "";
                
                int line = 0;
                
                switch (linesSplit.Length)
                {
                    case 1:
                        line = 0;
                        break;
                    
                    case 2:
                        eventText = linesSplit[0];
                        line = 1;
                        break;
                        
                    default:
#if UNITY_EDITOR
                        Debug.LogError("Error: Too many lines in the story JSON");
#endif
                        break;
                }

                string text = linesSplit.Length > line ? linesSplit[line] : "";
                
                Dictionary<string, string> tagValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                foreach (string tag in _story.currentTags)
                {
                    string[] tagSplit = tag.Split(new[] { ':' }, 2);
                    tagValues[tagSplit[0].Trim()] = tagSplit.Length > 1 ? tagSplit[1].Trim() : "";
                }

                string _GetTag(string key)
                {
                    return tagValues.TryGetValue(key, out string value) ? value : "";
                }
                
                while (_stage._speedTextOverlay._anyCharacterFinishedShowing && fastForward && !_hideFFButton)
                {
                    _stage._dialoguePopup._FinishTypingAndAdvanceStory();
                }
                
                _stage._readLogPopup.RecordDialogue(
                    text, 
                    eventText,
                    Hub._instance._LookupActorData(_GetTag(CMD_ACTORS), _GetTag(CMD_EMOTE), !bool.TryParse(_GetTag(CMD_REACTION), out var flipTag) ? ActorData.ActorReaction.Normal : flipTag ? ActorData.ActorReaction.Flipped : ActorData.ActorReaction.Normal)
                );
                
                string emoteText = _GetTag(CMD_EMOTE);
                string actorText = _GetTag(CMD_ACTORS);
                string actorModeText = _GetTag(CMD_ACTOR_MODE);
                
                string reactionText = _GetTag(CMD_REACTION);
                string emoteFXText = _GetTag(CMD_EMOTE_FX);
                
                Dictionary<string, MenuDialogueStage.EmoteActionData> speakerActorEmoteConfig = new Dictionary<string, MenuDialogueStage.EmoteActionData>();
                
                string playReactionInstantly = "";
                MenuDialogueStage.EmoteActionData playEmoteInstantly = null;

                List<Emotion> emoteTagSplit = emoteText == "" ? new List<Emotion>() : emoteText.Split('>').Select(s => System.Enum.TryParse(s.Trim(), true, out Emotion e) ? e : Emotion.Default).ToList();
                List<string> actorTagSplit = actorText.Split('>').Select(s => s.Trim()).ToList();
                List<string> actorModeTagSplit = actorModeText == "" ? new List<string>() : actorModeText.Split('>').Select(s => s.Trim()).ToList();
                
                if (reactionText != "")
                {
                    string[] reactionTagSplit = reactionText.Split('>');
                    
                    int speakerIndex = actorTagSplit.IndexOf(reactionTagSplit[0].Trim());

                    if (speakerIndex != -1)
                    {
                        playEmoteInstantly = speakerIndex >= emoteTagSplit.Count ? null : new MenuDialogueStage.EmoteActionData()
                        {
                            primaryEmote = emoteTagSplit[speakerIndex],
                            secondaryEmote = speakerIndex >= actorTagSplit.Count ? new Emotion() : emoteTagSplit.Skip(emoteTagSplit.Count - (actorTagSplit.Count - speakerIndex - 1)).FirstOrDefault()
                        };
                        
                        if (reactionTagSplit.Length > 1)
                        {
                            playReactionInstantly = reactionTagSplit[1].Trim();
                        }
                    }
                }

                if (emoteFXText != "")
                {
                    List<string> emoteFXTagSplit = emoteFXText.Split('>').Select(s => s.Trim()).ToList();

                    for (int i = 0; i < emoteFXTagSplit.Count; i++)
                    {
                        if (emoteFXTagSplit[i] == "")
                            continue;
                        
                        MenuScreenActorEmoteFX emoteFX = _stage._actorDisplaySystem.GetActorByID(actorTagSplit[i]).emoteFX;
                        
                        switch (emoteFXTagSplit[i].ToLower())
                        {
                            case MenuScreenActorEmoteFX.ANIME_VEIN:
                                emoteFX.SetEmoteFX(MenuScreenActorEmoteFX.EmoteFX.Default, true);
                                break;
                            case MenuScreenActorEmoteFX.ANIME_VEIN_LARGE:
                                emoteFX.SetEmoteFX(MenuScreenActorEmoteFX.EmoteFX.Large, true);
                                break;
                            case MenuScreenActorEmoteFX.ANIME_VEIN_SMALL:
                                emoteFX.SetEmoteFX(MenuScreenActorEmoteFX.EmoteFX.Small, true);
                                break;
                            case MenuScreenActorEmoteFX.ANIME_VEIN_LARGE_LEFT:
                                emoteFX.SetEmoteFX(MenuScreenActorEmoteFX.EmoteFX.LargeLeft, true);
                                break;
                        }
                    }
                }

                #region Location
                string locationTag = _GetTag(CMD_LOCATION);

                if (locationTag != "")
                {
                    if (Hub._instance.TryGetLocationPresetData(locationTag, out LocationData locationPresetData))
                    {
                        yield return StartCoroutine(_stage._backgroundSystem.TransitionBG(locationPresetData, _GetTag(CMD_LOCATION).ToUpperInvariant() != memoriesLocationID));
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.LogError($"Failed to find location in dictionary.. ({locationTag})");
#endif
                    }
                }
                #endregion
                
                #region Actors
                
                _stage.DisplayActors(actorTagSplit, emoteTagSplit, actorModeTagSplit, _VerifyActorMode(actorModeText, actorTagSplit.Count));
                
                #endregion
                
                #region DialogTags
                
                foreach (string tag in _story.currentTags)
                {
                    string[] commandSplit = tag.Split(':');

                    commandSplit = commandSplit.Where(s => s != "").ToArray();

                    if (commandSplit[0].Trim().ToLowerInvariant() == CMD_EMOTE
                        || commandSplit[0].Trim().ToLowerInvariant() == CMD_REACTION
                        || commandSplit[0].Trim().ToLowerInvariant() == CMD_EMOTE_FX
                        || commandSplit[0].Trim().ToLowerInvariant() == CMD_ACTORS
                        || commandSplit[0].Trim().ToLowerInvariant() == CMD_LOCATION
                        || commandSplit[0].Trim().ToLowerInvariant() == CMD_ACTOR_MODE)
                    {
                        continue;
                    }

                    string commandArg1 = "";
                    string commandArg2 = "";

                    if (commandSplit.Length > 1)
                    {
                        commandArg1 = commandSplit[1].Trim();
                    }

                    if (commandSplit.Length > 2)
                    {
                        commandArg2 = commandSplit[2].Trim();
                    }

                    switch (commandSplit[0].Trim().ToUpperInvariant())
                    {
                        case CMD_PLAY_SFX:
                            HUD._instance.audioSource.PlayOneShot(Hub._instance._cueManager.GetGlobalCueByID(commandArg1).Resolve());
                            break;

                        case CMD_STOP_SFX:
                            HUD._instance.audioSource.Stop();
                            break;

                        case CMD_PLAY_MUSIC:
                            Hub._instance.PlayMusicPremade(Hub._instance._cueManager.GetGlobalCueByID(commandArg1), true);
                            break;

                        case CMD_STOP_MUSIC:
                            Hub._instance.musicAudioSource.Stop();
                            break;

                        case CMD_START_AMBIENCE:
                            Hub._instance.PlayAmbience(commandArg1);
                            break;

                        case CMD_STOP_AMBIENCE:
                            Hub._instance.PlayAmbience();
                            break;

                        case CMD_WAIT_SECONDS:
                            while (!(_stage._dialoguePopup._completedSentence || (fastForward && !_hideFFButton)))
                            {
                                yield return null;
                            }
                            
                            yield return new WaitForSeconds(float.Parse(commandArg1, CultureInfo.InvariantCulture) / ffTimescale);
                            break;

                        case CMD_SHOW_ITEM:
                            _stage._itemTextPopup.OpenPopupWithText(commandArg1);
                            break;

                        case CMD_HIDE_ITEM:
                            _stage._itemTextPopup.ClosePopup();
                            break;

                        case CMD_GIVE_ITEM:
                            Hub._instance._vars.GiveAllItemsByName(commandArg1);
                            break;

                        case CMD_SHOW_EFFECT:
                            CreateEffect(commandArg1, commandArg2);
                            break;

                        case CMD_SET_HUB_VAR:
                            Hub._instance._vars.SetHubVar(commandArg1,
                                !(int.TryParse(commandArg2, out int intVal) && intVal <= 0));
                            break;

                        case CMD_MODIFY_MONEY:
                            Hub._instance._vars.ModifyMoney(int.Parse(commandArg1));
                            break;
                            
                        case CMD_MODIFY_MONEY_SIDEQUEST:
                            Hub._instance.gameData.sidequestProgress.ModifyMoney(int.Parse(commandArg1));
                            break;

                        case CMD_LEARN_CONFESSIONAL_PASSWORD:
                            Hub._instance._vars.LearnConfessionalPassword();
                            break;
                            
                        case CMD_UNLOCK_ARCHIVE_FOR_LAST_MISSION:
                            Hub._instance._vars.UnlockArchiveForLastMission();
                            break;

                        case CMD_MODIFY_RELATIONSHIP:
                            Hub._instance._vars.ModifyRelationship(commandArg1, int.Parse(commandArg2));
                            break;

                        case CMD_PLAY_MISSION:
                            onCompleteCallback = _OnCompleteCall(onCompleteCallback, "mission " + commandArg1);
                            finishStory = true;
                            break;

                        case CMD_PLAY_SIDEQUEST:
                            onCompleteCallback = _OnCompleteCall(onCompleteCallback, "sidequest " + commandArg1);
                            finishStory = true;
                            break;

                        case CMD_CLEAR_DIALOGUE:
                            _story.ChoosePathString(commandArg2 != "" ? commandArg1 + "." + commandArg2 : commandArg1);
                            _story.Continue();
                            _story.currentChoices.Clear();
                            
                            break;

                        case CMD_ACCEPT_MISSION:
                            onCompleteCallback = _OnCompleteCall(() =>
                            {
                                HubAction missionAction = Hub._instance._CurrentLocationData().GetHubActionFromPath(commandArg1);
                                Debug.Log($"Ran missionAction: {missionAction.GetDisplayName()}");
                                _OnHubActionChosen(missionAction);
                            });
                            
                            finishStory = true;
                            break;

                        case CMD_PLAY_NEXT_MEMORY:
                            HubAction nextMemoryAction = Hub._instance._vars._GetMissionData().GetMemoriesMenuData().PlayTopItemInMemoriesUnlockStack();
                            
                            CreateEffect(MissionLocationMenuData.MEMORY_PLAY_SFX);
                            _OnHubActionChosen(nextMemoryAction);
                            break;

                        case CMD_UNLOCK_NEXT_MEMORY:
                            HubAction nextMemoryActionUnlock = Hub._instance._vars._GetMissionData().GetMemoriesMenuData().UnlockTopItemInMemoriesUnlockStack();
                            
                            CreateEffect(MissionLocationMenuData.MEMORY_PLAY_SFX);
                            actionsToRunAfterConversation.Add(nextMemoryActionUnlock);
                            onCompleteCallback += nextMemoryActionUnlock.onChosen;
                            break;

                        case CMD_UNLOCK_MEMORIES:
                            Hub._instance._vars._GetMissionData().UnlockMemories();
                            break;
                            
                        case CMD_UNLOCK_BAR:
                            Hub._instance._vars._GetMissionData().UnlockBar();
                            break;

                        case CMD_CHANGE_LOCATION:
                            yield return StartCoroutine(ChangeLocationRoutine(commandArg1, commandArg2.ToLowerInvariant() == "true"));
                            break;

                        case CMD_SET_EXIT_LOCATION:
                            PauseScreenLocScreen.SetExitLocation(commandArg1);
                            break;

                        case CMD_SHOW_BLACK_SCREEN:
                            yield return StartCoroutine(_stage.BlackoutRoutine(true, 1f));
                            break;
                            
                        case CMD_SHOW_BLACK_SCREEN_INSTANTLY:
                            yield return StartCoroutine(_stage.BlackoutRoutine(true, 0f));
                            break;
                        
                        case CMD_SHOW_CHARACTER_INTRO:
                            Flowchart.BroadcastFungusMessage("CharacterIntro");
                            waitforpopup = true;
                            break;

                        case CMD_SHOW_FULLSCREEN_IMAGE:
                            _stage._stillImagePopup.DisplayImage(commandArg1, commandArg2);
                            break;
                          
                        case CMD_HIDE_FULLSCREEN_IMAGE:
                            _stage._stillImagePopup.HidePopups();
                            break;

                        case CMD_SHOW_MINICG:
                            _stage._miniCGPopup.DisplayMiniCG(commandArg1, commandArg2);
                            break;
                            
                        case CMD_HIDE_MINICG:
                            _stage._miniCGPopup.HidePopups();
                            break;

                        case CMD_PURGE_RELATIONSHIP_POPUPS:
                            _stage._newRelationshipPopup.Purge();
                            break;

                        case CMD_GIFT:
                            _stage._giftPopup.ExecuteGift(Mathf.RoundToInt( _story.variablesState[commandArg1] is int ? (int)_story.variablesState[commandArg1] : 0 ));
                            waitforpopup = true;
                            break;
                            
                        case CMD_HIDE_CUTINS:
                            _stage._ResetActorPositions();
                            break;
                            
                        case CMD_SET_DIALOGUE_BOX:
                            _stage.SetDialogueBox(commandArg1);
                            break;

                        case CMD_SHOW_MEMORY_OVERLAY:
                            _stage._backgroundOverlayPopup.ShowOverlay(BackgroundOverlayPopup.OverlayType.Memory);
                            break;

                        case CMD_HIDE_MEMORY_OVERLAY:
                            _stage._backgroundOverlayPopup.ShowOverlay(BackgroundOverlayPopup.OverlayType.None);
                            break;

                        case CMD_SHOW_FREETIME_OVERLAY:
                            _stage._backgroundOverlayPopup.ShowOverlay(BackgroundOverlayPopup.OverlayType.FreeTime);
                            break;

                        case CMD_SHOW_HEAVENLYDELIGHT_OVERLAY:
                            _stage._backgroundOverlayPopup.ShowOverlay(BackgroundOverlayPopup.OverlayType.HeavenlyDelight);
                            break;

                        case CMD_SHOW_HOLY_OVERLAY:
                            _stage._backgroundOverlayPopup.ShowOverlay(BackgroundOverlayPopup.OverlayType.Holy);
                            break;

                        case CMD_MODIFY_TOP_PERFORMER_TICKETS:
                            Hub._instance._vars.AddTopPerformerTickets(int.Parse(commandArg1));
                            break;

                        case CMD_CUTSCENE:
                            yield return StartCoroutine(CutsceneRoutine(Hub._instance._LookupLocationCutsceneData(commandArg1)));
                            break;
                        
                        case CMD_SET_INSIGHT_PORTAL_ACTOR:
                            Flowchart.BroadcastFungusMessage(commandArg1);
                            break;
                        
                        case CMD_CHOSE_ENDING_TRUE:
                            OnChoseEndingTrue();
                            break;
                        
                        case CMD_CHOSE_ENDING_NORMAL:
                            OnChoseEndingNormal();
                            break;
                    }

                    if (finishStory)
                    {
                        break;
                    }
                }
                
                #endregion

                if (finishStory)
                {
                    break;
                }

                _stage.StopSpeakingAll();

                while (!(fastForward && !_hideFFButton))
                {
                    if (_stage._speedTextOverlay.isTyping)
                    {
                        _stage.TypeText(text);
                        
                        break;
                    }

                    break;
                }

                speakerActorEmoteConfig = _stage.SetSpokenTo(_stage._actorDisplaySystem.GetAllActorsWithID(actorTagSplit), playReactionInstantly, playEmoteInstantly, emoteTagSplit, actorTagSplit, actorModeTagSplit);
                yield return _stage._dialoguePopup.DisplayDialogue(text, new List<string>(actorTagSplit).Find(s => speakerActorEmoteConfig.ContainsKey(s)), speakerActorEmoteConfig);
            }

            if (finishStory || _story.currentChoices.Count == 0)
            {
                break;
            }

            Dictionary<TMP_Text, List<Choice>> choiceSource = _stage._actionPanel.OpenActionPanel(_story.currentChoices);

            yield return StartCoroutine(_stage._questLogScreen.AddNewActionsRoutine(choiceSource));
            yield return StartCoroutine(_stage._questLogScreen.UpdateActionsRoutine(false, true));
            yield return StartCoroutine(_stage._questLogScreen.UpdateActionsRoutine(true, false));

            while (!fastForward && _stage.GetCurrentChoice() < 0)
            {
                yield return null;
            }

            int choiceIndex = _stage.GetCurrentChoice() < 0 ? UnityEngine.Random.Range(0, _story.currentChoices.Count) : _stage.GetCurrentChoice();

            if (onCompleteCallback != null)
            {
                Choice foundChoice = _story.currentChoices.Find(c => c.text.Contains("{MISSION COMPLETE}"));

                if (foundChoice != null)
                {
                    choiceIndex = _story.currentChoices.IndexOf(foundChoice);
                }
            }
            
            yield return StartCoroutine(_stage._actionPanel.ExecuteChoice(choiceSource[_stage._questLogScreen._visibleTabItems[choiceIndex]]));
        }

        //Here means when callback was run when a tag mission was read.
        
        if (onCompleteCallback != null)
        {
            onCompleteCallback();

            yield break;
        }

        while (waitforpopup && _stage.popupHolder._numActives > 0)
        {
            yield return null;
        }

        _storyRunning = false;

        if (actionsToRunAfterConversation.Count > 0)
        {
            foreach (HubAction action in actionsToRunAfterConversation)
            {
                action.onChosen?.Invoke();
            }
        }
    }

    #region Relationships

    public void CheckAchievements()
    {
        Dictionary<CharacterDef, int> maxRelationships = Resources.LoadAll<CharacterDef>("Scriptable Objects/Character Defs")
            .Where(c => c._characterID != Hub.CharacterID.NONE && c._characterID != Hub.CharacterID.KITTY)
            .Where(c => !Hub._instance._vars._lockedMaxRelationships.Contains(c))
            .ToDictionary(c => c,
                (c) =>
                {
                    int relationship = Hub._instance._vars.GetRelationshipFromID(c._characterID);

                    return relationship >= c.RelationshipCap ? c.RelationshipCap : relationship + 1;
                });

        bool anyAchievementData = false;
        
        foreach (CharacterDef def in maxRelationships.Keys)
        {
            anyAchievementData |= def.GetRelationshipData(maxRelationships[def]).AchievementData != null;
        }

        List<CharacterDef> defs = anyAchievementData ? new List<CharacterDef>(maxRelationships.Keys) : new List<CharacterDef>();

        foreach (CharacterDef def in defs)
        {
            RelationshipDef relationshipData = def.GetRelationshipData(maxRelationships[def]);

            if (relationshipData.AchievementData == null) continue;

            if (relationshipData.AchievementData._achievementType != Achievement.EAchievementType.ONE_TIME)
            {
                Hub._instance._vars._MarkMaxRelationshipAsTriggered(def);
            }
            else
            {
                Hub._instance._vars._LockMaxRelationship(def);
            }
            
            Hub._instance._achievementController.NotifyAchievementCriterion(relationshipData.AchievementData._achievementCriterion);
        }

        AchievementManager.Instance.TriggerAchievementEarned();
    }

    public string GetRelationshipChangePopupText(string characterID)
    {
        const int numSteps = 4;
        
        int relationship = Hub._instance._vars.GetRelationshipFromID(characterID);

        CharacterDef characterDef = Hub._instance._GetCharacterDef(characterID);

        int index = Mathf.FloorToInt((float)relationship / characterDef.RelationshipCap * numSteps);

        RelationshipDef relationshipDef = characterDef.GetRelationshipData(relationship);

        string returnString;
        
        switch (index)
        {
            case 1:
                returnString = $"{characterDef._characterName}\n{relationshipDef.PopupString}";
                break;
            case 2:
                returnString = $"{characterDef._characterName}\n{relationshipDef.PopupString}";
                break;
            case 3:
                returnString = $"{characterDef._characterName}\n{relationshipDef.PopupString}<size=125%>!</size>";
                break;
            case 4:
                returnString = $"{characterDef._characterName}\n{relationshipDef.PopupString}<size=150%>!</size>";
                break;
            default:
                returnString = $"{characterDef._characterName}\n{relationshipDef.PopupString}";
                break;
        }
        
        return returnString;
    }

    public IEnumerator ShowRelationshipPopups(List<string> relationshipChanges)
    {
        yield return _stage._newRelationshipPopup.ShowRelationshipGainPopupRoutine(
            relationshipChanges
            .GroupBy(c => c)
            .Select(ci => Tuple.Create(ci.Key, ci.Count()))
            .Select(c => Tuple.Create(GetRelationshipChangePopupText(c.Item1), c.Item2, c.Item1))
            .Where(c => (!Hub._instance._vars.eventActor && c.Item2 > 0) && 
                        (displayWhenRelationshipIsMaxed || Hub._instance.GetCharacterRelationshipAlertBoxCap(c.Item3) != Hub._instance._vars.GetRelationshipFromID(c.Item3)))
        );
    }
    
    #endregion

    // Runs the story's end call, noting what the story ended with.
    public Action _OnCompleteCall(Action onComplete, string endedWith = "")
    {
        return () =>
        {
            Debug.Log("MenuScreenDialogue :: story ended with " + endedWith);
            onComplete?.Invoke();
        };
    }

    // Shows the dialogue effect of that ID or, with no such effect, plays the cue of that ID.
    public void CreateEffect(string effectID, string option = "")
    {
        DialogueEffectData effect = Resources.Load<DialogueEffectData>(effectID);

        if (effect != null)
            _stage.ShowEffect(effect);
        else
            HUD._instance.audioSource.PlayOneShot(Hub._instance._cueManager.GetGlobalCueByID(effectID).Resolve());
    }

    // Hides the guests of the location (the stage's actors) while a cutscene plays.
    public void SetGuests(LocationData location, bool hidden)
    {
        _stage.stageHolder.SetActive(!hidden);
    }

    // Whether the mode tag gives one mode per actor.
    public bool _VerifyActorMode(string actorModeText, int actorCount)
    {
        return actorModeText == "" || actorModeText.Split('>').Length == actorCount;
    }

    public void OnChoseEndingNormal()
    {
        _stage.GetScreen<MenuScreenEndingChoice>()._Show();
            
        ExternalNotifications.NotifyEndingCreditsFirstNarrative();
    }

    public void OnChoseEndingTrue()
    {
        _stage.GetScreen<MenuScreenEndingChoice>()._Show();
            
        ExternalNotifications.NotifyEndingCreditsSecondNarrative();
    }
    #endregion
}
