/*
 * Pre-level staging screen. GoToStaging records the mission, level and archive flag, looks up the
 * level and switches the main menu into its staging state. OnSetVisible reports a staging-entered
 * metric that includes audio and layout settings. OnPressButtonPlay starts the level, and
 * FormatCountdown renders timerCurrent as a clock string. CompleteMission follows the results
 * screen's mission end: optional ending dialogue, playthrough and mission metrics, tutorial flags,
 * then a return to the hub.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.Events;
using System;
using UnityEngine.UI;

public class MenuScreenStaging : MenuScreen, TorvaBexLocalizedTextObject_Interface
{
    public TextMeshProUGUI startingTimerText;
    public LeaderboardsAndLevelInfo _leaderboardsAndLevelInfoRef;
    public UITipsWindow tipsWindow;
    public TextMeshProUGUI levelTitleText;
    public TorvaBexLocalizedText levelTitleText_Localized;
    public TextMeshProUGUI levelEnvironmentText;
    public TorvaBexLocalizedText backHint;
    public TextMeshProUGUI levelRushText;
    public GameObject levelRushDisplayHolder;

    public const GameInput.GameActions StartInputAction = GameInput.GameActions.Start;

    public MenuButtonHolder nextLevelButton;
    public MenuButtonHolder completeMissionButton;
    public TorvaBexLocalizedText startButton_Localized;
    public Toggle insightInitialSelection;

    public int m_fontIndex;

    public LevelData _stagedLevel;
    public string _stagedMissionID;
    public bool _stagedFromArchive;

    /// <summary>
    /// Searches the scene on every call, inactive objects included, and returns null when no
    /// staging screen exists.
    /// </summary>
    public static MenuScreenStaging Instance()
    {
        return FindObjectOfType<MenuScreenStaging>(true);
    }

    // Stages the mission's level (from the job archive or not) and shows the staging screen.
    public void GoToStaging(string missionID, string levelID, bool fromArchive)
    {
        _stagedMissionID = missionID;
        _stagedFromArchive = fromArchive;
        // When no level-select manager exists, the staged level is null and the title key is left
        // unchanged. The menu state switches either way.
        _stagedLevel = LevelSelectManager.Instance() != null ? LevelSelectManager.Instance().GetLevelDataByID(missionID, levelID) : null;
        if (_stagedLevel != null && levelTitleText_Localized != null)
            levelTitleText_Localized.SetKey(_stagedLevel.levelDisplayName);
        MainMenu.Instance().SetState(MainMenu.State.Staging);
    }

    // Whether the staged level opens with a conversation before play.
    public bool StagingWithCinematic()
    {
        // False when nothing is staged or when the level's pre-level conversation is null or
        // empty.
        return _stagedLevel != null && !string.IsNullOrEmpty(_stagedLevel.conversationBeforeLevel);
    }

    public void Awake()
    {
        // Gamepad navigation starts on the next-level button; Awake throws if that button is
        // unassigned.
        _firstNavElement = nextLevelButton.gameObject;

        m_fontIndex = 0;
    }

    public void Localize()
    {

    }

    public void OnPressButtonNextLevel()
    {
        gameObject.SetActive(false);
    }
    

    public void ChangeFont()
    {
        
    }
    
    /// <summary>
    /// Sets the start button's localization key and refreshes its text at once.
    /// </summary>
    public void SetKey(string key)
    {
        startButton_Localized.localizationKey = key;
        startButton_Localized.Localize();
    }

    public override void OnSetVisible(bool animate)
    {
        string route = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // interBossBattle is taken from whether the Eraser power is enabled.
        bool interBossBattle = Intangible.Instance.GetPowerEnabled(Intangible.Power.Eraser);
        // Each audio setting is reported as 1 when the source volume is exactly 0 and as 0
        // otherwise; e.g. a volume of 0.3 reports 0.
        int musicSoundSetting = BGMController.instance.musicSource.volume == 0f ? 1 : 0;
        int sfxSoundSetting = MenuSoundController.MenuSoundSource.volume == 0f ? 1 : 0;
        string powerName = $"{GameController.Instance.levelData.startingPower}";
        string speedInfo = $"{GameController.Instance.levelData.levelRushSpeed}";
        // The UI controller's horizontal screen value is reported as an int index.
        int screenPositionIndex = (int)MenuController.Instance._sasUIController.screenX;
        Metrics.CallEvent_StagingEntered(route: route                    //*0.1.3.2*
            , currentLoop: GameController.Instance.playthroughCount                //*0.1.3.2*
            , levelIndex: (uint)GameController.Instance.levelData.nextLevel         //*0.1.3.2*
            , interBossBattle: interBossBattle                                      //*0.1.3.2*
            , musicSoundSetting: musicSoundSetting                                  //*0.1.3.2*
            , sfxSoundSetting: sfxSoundSetting                                      //*0.1.3.2*
            , powerName: powerName                                                  //*0.1.3.2*
            , speedInfo: speedInfo                                                  //*0.1.3.2*
            , screenPositionIndex: screenPositionIndex);                            //*0.1.3.2*
    }
    
    public void CompleteMission()
    {
        StartCoroutine(CompleteMission_Co());
    }

    /// <summary>
    /// Unlike the results screen's version, the playthrough and mission metrics here are sent
    /// whether or not an ending conversation exists, and racelines stop with a 0.25 argument.
    /// </summary>
    public System.Collections.IEnumerator CompleteMission_Co()
    {
        // Time scale goes back to 1 before anything waits on the dialogue.
        Time.timeScale = 1f;
        MenuController.Instance.ToggleScreensEnabled();
        var levelData = GameController.Instance.levelData;
        var endingTrigger = levelData.conversationAfterLevel;

        if (endingTrigger != null)
        {
            DialogueController.Instance.StartEndingDialogue(endingTrigger);
            yield return new WaitUntil(() => DialogueController.ReadyToEscape);
            StorySceneController.Instance.EndingScenePlayback();
        }

        MusicController.Instance.StopAllMusic();

        var route = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        {/*&0.1.3.7*/
            var totalPlayTime = GameController.Instance.missionSelectData.GetTotalPlaytime();
            // Days and hours count only when positive, minutes and seconds only when not negative;
            // e.g. 0 d, 1 h, 30 min and 5 s gives 3600 + 1800 + 5 = 5405.
            int totalPlayTimeSeconds = 0;
            if (totalPlayTime.days > 0)
                totalPlayTimeSeconds += totalPlayTime.days * 24 * 3600;
            if (totalPlayTime.hours > 0)
                totalPlayTimeSeconds += totalPlayTime.hours * 3600;
            if (totalPlayTime.minutes >= 0)
                totalPlayTimeSeconds += totalPlayTime.minutes * 60;
            if (totalPlayTime.seconds >= 0)
                totalPlayTimeSeconds += totalPlayTime.seconds;

            int totalLevelRushPlanetsFinished = 0;
            int planetIndex = 0;
            // Counts saved rush planets from index 0 until loading returns null. A planet counts
            // as finished when its last completed checkpoint is 4 or more.
            while (true)
            {
                LevelRushData.SavedData savedData = GameController.Instance.LoadLevelRushData(planetIndex);
                if (savedData == null)
                    break;
                if (savedData.lastCheckpointCompleted >= 4)//fourth (last) EOD
                    totalLevelRushPlanetsFinished++;
                ++planetIndex;
            }

            const int Ng_index = 0;
            const int NgPlus_index = 1;
            string loopIndex = Ng_index.ToString();
            bool loopComplete = false;
            // Only the two hub scenes count as a finished loop: "HubRoom" reports "0" and "HubRoom
            // 1" reports "1". Elsewhere the report is "0" with the loop not complete.
            if (route == "HubRoom")
            {
                loopIndex = Ng_index.ToString();
                loopComplete = true;
            }
            else if (route == "HubRoom 1")
            {
                loopIndex = NgPlus_index.ToString();
                loopComplete = true;
            }
            // Sends the loop index, completion flag, total seconds and count of finished rush
            // planets.
            metrics_ModalPlaythroughComplete(pngIndex: loopIndex
                , pbLoopComplete: loopComplete
                , pTime: totalPlayTimeSeconds
                , pLevelAccess: totalLevelRushPlanetsFinished);
        }

        //metrics.
        var currentLoop = GameController.Instance.playthroughCount;
        uint levelIndex = (uint)GameController.Instance.levelData.nextLevel;
        var missionData = GlobalMissionController.Instance.GetMissionData(GlobalMissionController.CurrentMissionNumber);
        // Sets the same tutorial flags as the results screen. In addition, the boss tutorial is
        // armed after mission id 6 when MissionDetail_DoNoDeath returns false.
        switch (missionData.id)
        {
            case 1:
                Tutorial.Instance.Done_Story_Tutorial_Mission();
                break;
            case 3:
                Tutorial.Instance.Done_Story_Tutorial_Mission();
                Tutorial.Instance.Red_Mission_Complete_Tutorial_Disk();
                Tutorial.Instance.Yellow_Mission_Complete_Tutorial_Disk();
                Tutorial.Instance.Purple_Mission_Complete_Tutorial_Disk();
                break;
            case 6:
                Tutorial.Instance.Done_Story_Tutorial_Boss();
                if (LevelData.MissionDetail_DoNoDeath() == false)
                { 
                    Tutorial.Instance.Arm_Tutorial_Boss();
                }
                break;
            case 8:
                Tutorial.Instance.Done_Story_Tutorial_Finale();
                break;

        }
        float invisibleTime = GameController.Instance.intagible.GetInvisibleDurationSeconds();
        int powerNotUsedAmount = GameController.Instance.levelData.powerObtainedCount - GameController.Instance.levelData.powerUsedCount;
        string levelSpeedStr = GameController.Instance.levelData.levelRushSpeed.ToString().ToLower();
        string powerName = GameController.Instance.levelData.startingPower.ToString().ToLower();
        int ResultsInsight = levelData.InsightEarned;
        int ResultsLaurel = levelData.MoneyEarned;
        // Deaths are the sum of the red, yellow and purple counters; e.g. 2 + 0 + 1 = 3.
        int deathCount = GameController.Instance.redIntagibleCountLevel + GameController.Instance.yellowIntagibleCountLevel + GameController.Instance.purpleIntagibleCountLevel;
        Metrics.CallEvent_MissionCompleted(route: route                //*0.1.3.6*
            , currentLoop: currentLoop                                 //*0.1.3.6*
            , levelIndex: levelIndex                                   //*0.1.3.6*
            , invisibleTime: invisibleTime                             //*0.1.3.6*
            , powerNotUsedAmount: powerNotUsedAmount                   //*0.1.3.6*
            , levelSpeedStr: levelSpeedStr                             //*0.1.3.6*
            , powerName: powerName                                     //*0.1.3.6*
            , ResultsInsight: ResultsInsight                           //*0.1.3.6*
            , ResultsLaurel: ResultsLaurel                             //*0.1.3.6*
            , deathCount: deathCount);                                 //*0.1.3.6*

        Time.timeScale = 1f;
        GameController.Instance.StopAllRacelines(0.25f);
        GameController.Instance.ToHubFromCompletedMission();
    }

    public void OnEndingDialogueComplete()
    {
        // Routes the ending-dialogue callback into the same coroutine that the complete-mission
        // call starts.
        CompleteMission();
    }

    public void OnPressButtonPlay()
    {
        // Navigation is pointed back at the first element before the level start helper runs.
        MenuButtonHolder.RequestSwitch(_firstNavElement);

        /*start timer*/
        HelperMethods.START_LEVEL();
    }

    public void Update()
    {
    }
    
    public void UpdateTimer()
    {  
        startingTimerText.SetText(FormatCountdown());
        
    }

    public string FormatCountdown()
    {
        string text;
        // Minutes, seconds and milliseconds are each floored; e.g. timerCurrent 75.5 gives "01:
        // 15: 500".
        text = String.Format("{0:00}: {1:00}: {2:000}", Mathf.FloorToInt(timerCurrent / 60), Mathf.FloorToInt(timerCurrent % 60), Mathf.FloorToInt((timerCurrent*1000)%1000));
        return text;
    }
    public float timerMax;
    public float timerCurrent;

    public void OnPressButtonInventory()
    {
        SpriteRenderer scrollSprite;
        // The scrap sprite is found by its hierarchy path on each press. GameObject.Find skips
        // inactive objects, so a missing or inactive object makes GetComponent throw on null.
        scrollSprite = GameObject.Find("GameController/Level_Camera_Effect/Scrap").GetComponent<SpriteRenderer>();
        // Each press flips the renderer, so two presses restore the original state.
        scrollSprite.enabled = !scrollSprite.enabled;
    }
}
