/*
 * Level-complete results screen. The caller stores the medal, money and rank values with SetMedal
 * and picks which buttons appear with SetMode. LevelCompleteRoutine waits for the intro animation
 * to pause, shows the run time and takes one of two paths. For a level-rush run it shows the best
 * time, plays jingles and the medal animation, reports metrics and resets the earned money;
 * otherwise it adds the earned insight and plays a rank-up banner when the rank rose. The
 * complete-mission button runs a coroutine that plays any ending dialogue, reports playthrough and
 * mission metrics, marks tutorial steps done and returns to the hub.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;
using System;

public class MenuScreenResults : MenuScreen
{
    // Raised when escape is pressed on the results; OnEscape is its handler (it leaves the results
    // as the return-to-hub button does).
    public event System.Action event_HandleEscape;

    public void OnEscape()
    {
        MainMenu.Instance().OnPressButtonReturnToHub();
    }

    // Keeps the result buttons from taking presses for a moment, so a held button does not skip the results.
    public float _buttonLockoutTime = 0.5f;

    /// <summary>
    /// Uses real time, so the lockout ends even when time scale is 0. The blocker's group is
    /// non-interactable while it runs.
    /// </summary>
    public System.Collections.IEnumerator HandleButtonLockout()
    {
        _levelCompleteAnimRaycastBlocker.interactable = false;
        yield return new WaitForSecondsRealtime(_buttonLockoutTime);
        _levelCompleteAnimRaycastBlocker.interactable = true;
    }

    public Color _startColor;
    /// <summary>
    /// Each button field must be assigned. SetMode and the rush path set their game objects active
    /// without null checks, except the job-archive button on the rush path.
    /// </summary>
    public MenuButtonHolder _buttonContine;
    public MenuButtonHolder _buttonReplay;
    public MenuButtonHolder _buttonReturnToHub;
    public MenuButtonHolder _buttonReturnToHubTop;
    public MenuButtonHolder _buttonJobArchive;
    public MenuButtonHolder _buttonReturnToSidequestShop;
    public MenuButtonHolder _buttonFinishMission;
    public Image characterImage;
    public Sprite white;
    public Sprite red;
    public Sprite yellow;
    public Sprite violet;
    public Sprite mikey;
    public LeaderboardsAndLevelInfo leaderboardsAndLevelInfoRef;
    public GameObject timersHolder;

    public enum Mode { WonStandaloneLevel, WonStoryLevel, WonStoryMission }

    public Mode _mode;
    public TextMeshProUGUI _resultsScreenLevelTime;
    public GameObject _resultsScreenNewBestTimeIndicator;
    public Animator _levelCompleteAnimator;
    public Animator _medalAnimator;
    /// <summary>
    /// Compared with MedalData.MEDAL_PLATINUM to choose the jingle, and also used to name the medal
    /// animation state; e.g. medal 2 plays "2_medal".
    /// </summary>
    public int _medalEarned;
    public int _lastMedal;
    public bool _nearMissMedal;
    public int _moneyEarned;
    public int _oldRank;
    public int _newRank;
    public Image _levelCompleteMedalImage;
    public TextMeshProUGUI _levelCompleteMedalText;
    public TorvaBexLocalizedText _levelCompleteMedalText_Localized;
    public TorvaBexLocalizedText _insightEarned_Localized;
    public TorvaBexLocalizedText _pityEarned_Localized;
    public TorvaBexLocalizedText levelComplete_Localized;
    public TextMeshProUGUI _levelCompleteStatsText;
    public GameObject _levelCompleteNewBestText;
    public GameObject _bestTimeHolder;
    public TextMeshProUGUI _levelCompleteBestStatsText;
    public CanvasGroup _levelCompleteAnimRaycastBlocker;
    public Color _newBestColor;
    public Color _standardColor;
    public EvilEye evilEye;
    public FadeCanvasGroup medalDivider;
    public FadeCanvasGroup insightDivider;
    public MenuScreenRankUpDisplay rankDisplay;
    /// <summary>
    /// Cleared at the start of the complete-mission coroutine.
    /// </summary>
    public bool m_completeMissionPressed;

    public const string MUSIC_JINGLE_LEVEL_COMPLETE_MEDAL = "MUSIC_JINGLE_LEVEL_COMPLETE_MEDAL";
    public const string MUSIC_JINGLE_LEVEL_COMPLETE = "MUSIC_JINGLE_LEVEL_COMPLETE";
    public const string MUSIC_JINGLE_LEVEL_COMPLETE_NEW_BEST = "MUSIC_JINGLE_LEVEL_COMPLETE_NEW_BEST";


    /// <summary>
    /// Only stores values; nothing is shown until LevelCompleteRoutine reads the medal and rank
    /// fields, so this must be called before that routine.
    /// </summary>
    public void SetMedal(int medalEarned, int moneyEarned, int oldInsightLevel, int oldRank, int newRank, int previousMedal, bool nearMissMedal)
    {
        _medalEarned = medalEarned;
        _moneyEarned = moneyEarned;
        _oldRank = oldRank;
        _newRank = newRank;
        _lastMedal = previousMedal;
        _nearMissMedal = nearMissMedal;
    }

    /// <summary>
    /// Standalone wins show Replay and the lower Return-to-hub button. Story levels show only
    /// Replay, and story missions show Continue and the top Return-to-hub button. Job archive,
    /// sidequest shop and finish mission are hidden in all three modes, and an unlisted mode
    /// changes nothing.
    /// </summary>
    public void SetMode(Mode m)
    {
        _mode = m;

        switch(m)
        {
            case Mode.WonStandaloneLevel:
                _buttonContine.gameObject.SetActive(false);
                _buttonReplay.gameObject.SetActive(true);
                _buttonReturnToHub.gameObject.SetActive(true);
                _buttonReturnToHubTop.gameObject.SetActive(false);
                _buttonJobArchive.gameObject.SetActive(false);
                _buttonReturnToSidequestShop.gameObject.SetActive(false);
                _buttonFinishMission.gameObject.SetActive(false);
                break;
            case Mode.WonStoryLevel:
                _buttonContine.gameObject.SetActive(false);
                _buttonReplay.gameObject.SetActive(true);
                _buttonReturnToHub.gameObject.SetActive(false);
                _buttonReturnToHubTop.gameObject.SetActive(false);
                _buttonJobArchive.gameObject.SetActive(false);
                _buttonReturnToSidequestShop.gameObject.SetActive(false);
                _buttonFinishMission.gameObject.SetActive(false);
                break;
            case Mode.WonStoryMission:
                _buttonContine.gameObject.SetActive(true);
                _buttonReplay.gameObject.SetActive(false);
                _buttonReturnToHub.gameObject.SetActive(false);
                _buttonReturnToHubTop.gameObject.SetActive(true);
                _buttonJobArchive.gameObject.SetActive(false);
                _buttonReturnToSidequestShop.gameObject.SetActive(false);
                _buttonFinishMission.gameObject.SetActive(false);
                break;
        }
    }

    public void Start()
    {
    }
    
    public override void OnSetVisible(bool animate)
    {
        // Plays the out state on the level-complete animator when one is assigned, and makes the
        // result buttons interactable again each time the screen is shown.
        if (_levelCompleteAnimator != null)
        {
            _levelCompleteAnimator.Play(GlobalConstants.ANIM_OUT);
        }
        _levelCompleteAnimRaycastBlocker.interactable = true;
        // Removing OnEscape when it was never added does nothing, so these repeated removals leave
        // the event as it was.
        this.event_HandleEscape -= OnEscape;

        evilEye.Change(true);

        MenuSoundController.TriggerSFX("SFX_NEWS_PULSE_OUT");
    }

    
    public override void OnSetInvisible(bool animate)
    {
        // Hiding the results locks the cursor again; the story path of LevelCompleteRoutine is
        // what unlocks it.
        Screen.lockCursor = true;

        this.event_HandleEscape -= OnEscape;
    }

    public void ClearLevelCompleteRoutine()
    {
        _levelCompleteRoutine = null;
    }

    public Coroutine _levelCompleteRoutine;
    /// <summary>
    /// ClearLevelCompleteRoutine and this routine only null the stored handle; neither of them
    /// stops a running coroutine.
    /// </summary>
    public System.Collections.IEnumerator LevelCompleteRoutine()
    {
        // The rank banner and both dividers start hidden, so only the story branch reveals them
        // later.
        rankDisplay.holder.SetActive(false);
        medalDivider.SetVisible(false, false);
        insightDivider.SetVisible(false, false);

        LevelData levelData = GameController.Instance.levelData;
        this.event_HandleEscape -= OnEscape;
        yield return null;

        // At the start of a boss fight the routine ends after one frame and shows no time, medal
        // or rank.
        if (GlobalMissionController.IsStartOfBossFight() == true)
        {
            yield break;
        }

        yield return StartCoroutine(HandleButtonLockout());

        // Waits for the intro animation to set its own speed to 0, then resumes it at normal
        // speed. If the speed never reaches 0, the routine stays here.
        yield return new WaitUntil(() => _levelCompleteAnimator.speed == 0.0f);
        _levelCompleteAnimator.speed = 1.0f;

        // The run timer is stopped, and its duration in nanoseconds is formatted for the level
        // time label.
        DebugTimer.Instance.StopLevelRunCancel();
        ulong nanoseconds = DebugTimer.Instance.GetLevelRunTimerDurationNanoseconds();
        _resultsScreenLevelTime.text = "Level: " + DebugTimer.GetFormattedTimeString(nanoseconds, string.Empty);
        _resultsScreenLevelTime.color = _startColor;

        _levelCompleteRoutine = null;

        // A non-null levelRushData marks a level-rush run; otherwise the story or standalone
        // branch below runs.
        if (GameController.Instance.levelData.levelRushData != null)
        {
            // bestScore is read as milliseconds and shown as whole minutes, seconds and
            // milliseconds; e.g. 83456 gives 01:23:456.
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(GameController.Instance.levelData.levelRushData.bestScore);
            // When the target checkpoint has cents remaining, the saved time is rounded to whole
            // seconds and appended in a tinted tag; e.g. 2.6 s shows " -3s". A value that rounds
            // to 0 shows the plain time.
            if(GameController.Instance.levelData.checkpointDataList[GameController.Instance.levelData.checkpointTargetIndex].checkpointRunTimeCentsRemaining == 0)
            {
                _levelCompleteStatsText.text = String.Format("{0:00}:{1:00}:{2:000}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, timeSpan.Milliseconds);
            }
            else
            {
                float savedSecs = (GameController.ReducedTimeInSeconds(GameController.Instance.levelData.checkpointDataList[GameController.Instance.levelData.checkpointTargetIndex].checkpointRunTimeCentsRemaining));
                if(Mathf.RoundToInt(savedSecs) != 0)
                {
                    _levelCompleteStatsText.text = String.Format("{0:00}:{1:00}:{2:000}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, timeSpan.Milliseconds) + "<color=#39D4D0> -" + Mathf.RoundToInt(savedSecs) + "s";
                }
                else
                {
                    _levelCompleteStatsText.text = String.Format("{0:00}:{1:00}:{2:000}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, timeSpan.Milliseconds);
                }
            }
            
            // Runs the text replacement on the new-best text, then waits a frame before hiding the
            // best-time holder and another frame before the sounds.
            MenuNeonBreaking highscoreBreakDownBlackOnly = _levelCompleteNewBestText.GetComponent<MenuNeonBreaking>();
            highscoreBreakDownBlackOnly.RunMenuTextReplacement();
            yield return null;

            _bestTimeHolder.SetActive(false);
            
            yield return null;
            // Sounds
            MetaAudioController.MuteMetaAudio(enable: true);
            // Platinum plays the medal jingle and any other medal the plain one. When the best
            // score equals this run's score, the new-best jingle is triggered after it.
            switch (_medalEarned)
            {
                case MedalData.MEDAL_PLATINUM:

                    MenuSoundController.TriggerSFX(MUSIC_JINGLE_LEVEL_COMPLETE_MEDAL);
                    MusicController.Instance.PlayMusic(MUSIC_JINGLE_LEVEL_COMPLETE_MEDAL);
                    break;

                default:
                    MenuSoundController.TriggerSFX(MUSIC_JINGLE_LEVEL_COMPLETE);
                    MusicController.Instance.PlayMusic(MUSIC_JINGLE_LEVEL_COMPLETE);
                    break;
            }
            if (GameController.Instance.levelData.levelRushData.bestScore == GameController.Instance.levelData.levelRushData.currentScore)
            {
                MenuSoundController.TriggerSFX(MUSIC_JINGLE_LEVEL_COMPLETE_NEW_BEST);
                MusicController.Instance.PlayMusic(MUSIC_JINGLE_LEVEL_COMPLETE_NEW_BEST);
            }

            ScreenFader.Instance.FullScreenFlash();
            levelComplete_Localized.localizationKey = "level_rush_completed";
            levelComplete_Localized.Localize();
            _medalAnimator.Play(_medalEarned + "_medal");
            _levelCompleteMedalImage.gameObject.SetActive(true);
            _levelCompleteMedalText_Localized.localizationKey = "";
            _levelCompleteMedalText_Localized.localizationKey += "_medal_title";
            _levelCompleteMedalText_Localized.Localize();
            var miscObjects = GameController.Instance.levelData.miscGameplayObjects;
            MedalData.StatusPacket statusPacket = MedalData.GetCurrentStatusPacket(miscObjects);
            int newMedalWorth = statusPacket.m_medalWorth;

            //calculate award
            int ResultsInsight = levelData.InsightEarned;
            // Insight and laurels earned are read for the metric before the money is reset below.
            int ResultsLaurel = levelData.MoneyEarned;

            //gather metrics
            string route = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            int currentLoop = GameController.Instance.playthroughCount;
            uint levelIndex = (uint)GameController.Instance.levelData.nextLevel;
            float invisibleTime = GameController.Instance.intagible.GetInvisibleDurationSeconds();
            int powerNotUsedAmount = GameController.Instance.levelData.powerObtainedCount - GameController.Instance.levelData.powerUsedCount;
            string levelSpeedStr = GameController.Instance.levelData.levelRushSpeed.ToString().ToLower();
            string powerName = GameController.Instance.levelData.startingPower.ToString().ToLower();

            Metrics.CallEvent_LevelRushCompleted(route: route               //*0.1.3.5*
                , currentLoop: currentLoop                                  //*0.1.3.5*
                , levelIndex: levelIndex                                    //*0.1.3.5*
                , invisibleTime: invisibleTime                              //*0.1.3.5*
                , levelSpeedStr: levelSpeedStr                              //*0.1.3.5*
                , powerName: powerName                                      //*0.1.3.5*
                , ResultsInsight: ResultsInsight                            //*0.1.3.6*- moved results text to useful metrics function
                , ResultsLaurel: ResultsLaurel);                            //*0.1.3.6*- moved results text to useful metrics function
            
            
            // Money earned is zeroed after the metric. Insight is zeroed only for Single-mode rush
            // runs, and both happen before HandleFinish runs.
            levelData.MoneyEarned = 0;
            if (levelData.levelRushData.levelRushMode == LevelRushData.LevelRushMode.Single)
            {
                levelData.Insight = 0;
            }

            GameController.Instance.levelData.levelRushData.HandleFinish();

            _moneyEarned = 0;

            //button remapping
            _buttonContine.gameObject.SetActive(false);
            // All result buttons are hidden on the rush path, whatever SetMode chose.
            _buttonReplay.gameObject.SetActive(false);
            _buttonReturnToHub.gameObject.SetActive(false);
            _buttonReturnToHubTop.gameObject.SetActive(false);
            _buttonFinishMission.gameObject.SetActive(false);
            _buttonReturnToSidequestShop.gameObject.SetActive(false);

            // Reassigns the job-archive field to the next-level-rush button held by its gameplay
            // menu button, so later uses of _buttonJobArchive refer to that button.
            if (_buttonJobArchive != null)
                _buttonJobArchive = _buttonJobArchive.gameplayMenuButton._butttonNextLevelRush;

            // The layout is rebuilt before the list entry's text replacement runs.
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
            leaderboardsAndLevelInfoRef.GetComponentInChildren<LeaderboardsAndLevelInfo_ListEntry>().MenuTextReplaceOnSpawn();
        }
        else
        {
            // A level with no recorded insight is credited 100. E.g. 0 earned makes Insight rise
            // by 100, while 40 earned raises it by 40.
            if (levelData.InsightEarned == 0)//*0.9.0.0*
            {
                levelData.InsightEarned = 100;
            }
            int _insightImprovement = levelData.InsightEarned;
            // 0.3.4.9 - Insight updates in results summary screen.
            levelData.Insight += _insightImprovement;
            this.event_HandleEscape -= OnEscape;

            Screen.lockCursor = false;

            var ranktitle = levelData.mentorDictionary[levelData.currentMentor].rankTitle;
            var gradeindex = (levelData.mentorDictionary[levelData.currentMentor].mentorLevel - 1) * 
                MAX_RankXPDisplay.PLAYER_RANK_GRADE_NAMES_COUNT + ranktitle;
            var diff = _newRank - _oldRank;

            // The banner plays only when the rank rose, and this routine does not wait for it. Its
            // coroutine handle is kept in _levelCompleteRoutine but is nulled again when this
            // routine ends. A flat or lower rank deactivates the banner's object instead.
            if (diff > 0)
            {
                _levelCompleteRoutine = StartCoroutine(rankDisplay.PlayRankUp(_oldRank, _newRank, MenuScreenRankUpDisplay.RankUpType.Normal));
                ScreenFader.Instance.FullScreenFlash();
            }
            else
            {
                rankDisplay.deactivateOnHide.SetActive(false);
            }
            medalDivider.SetVisible(true, true);
            insightDivider.SetVisible(true, true);

            // The leaderboards panel is told the screen was selected, then the first matching list
            // entry's text replacement runs. That entry must exist as a child.
            leaderboardsAndLevelInfoRef.OnScreenSelected();
            _moneyEarned = 0;

            leaderboardsAndLevelInfoRef.GetComponentInChildren<LeaderboardsAndLevelInfo_ListEntry>().MenuTextReplaceOnSpawn();
        }


        
        // On either branch, the blocker group ends non-interactable when the routine finishes; the
        // lockout earlier had left it interactable.
        _levelCompleteRoutine = null;

        _levelCompleteAnimRaycastBlocker.interactable = false;

        yield break;
    }

    public void Update()
    {
    }
    public void OnEndingDialogueComplete()
    {
    }

    public void OnPressButtonCompleteMission()
    {
        StartCoroutine(OnPressButtonCompleteMission_Coroutine());
    }
    public IEnumerator OnPressButtonCompleteMission_Coroutine()
    {
        // Time scale is set to 1 before the 0.5 s wait, because WaitForSeconds counts scaled time
        // and would not finish at scale 0.
        Time.timeScale = 1f;
        m_completeMissionPressed = false;
        MenuController.Instance.ToggleScreensEnabled();
        yield return new WaitForSeconds(0.5f);

        // Only non-rush runs stop a jingle here, choosing it by medal as the results do. Platinum
        // fades out the medal jingle over 0.25 s, and any other medal fades out the plain one.
        if (GameController.Instance.levelData.levelRushData == null)
        {
            switch (_medalEarned)
            {
                case MedalData.MEDAL_PLATINUM:

                    MusicController.Instance.StopMusicCrossfade(MUSIC_JINGLE_LEVEL_COMPLETE_MEDAL, 0.25f);
                    break;

                default:
                    MusicController.Instance.StopMusicCrossfade(MUSIC_JINGLE_LEVEL_COMPLETE, 0.25f);
                    break;
            }
        }
        
        
        var levelData = GameController.Instance.levelData;
        var endingTrigger = levelData.conversationAfterLevel;
        // With a post-level conversation, the coroutine waits until the dialogue can be escaped
        // and then starts the ending scene.
        if (endingTrigger != null)
        {
            DialogueController.Instance.StartEndingDialogue(endingTrigger);
            yield return new WaitUntil(() => DialogueController.ReadyToEscape);
            StorySceneController.Instance.EndingScenePlayback();
        }

        MusicController.Instance.StopAllMusic();

        // All metrics below, including the playthrough report and the tutorial flags, are sent
        // only when an ending conversation exists.
        var route = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        //*0.1.3.8*- only log metrics if ending dialogue exists
        if (endingTrigger != null)
        {
            /*&0.1.3.7*/
            var totalPlayTime = GameController.Instance.missionSelectData.GetTotalPlaytime();
            // Total playtime in seconds. Days and hours are added only when positive, minutes and
            // seconds only when not negative; e.g. 1 day, 2 h, 3 min and 4 s gives 86400 + 7200 +
            // 180 + 4 = 93784.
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
            // Loads saved rush data for planet 0, 1, 2 and so on until one returns null, counting
            // planets whose last completed checkpoint is at least 4.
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
            // Route "HubRoom" reports loop "0" complete and "HubRoom 1" reports loop "1" complete;
            // any other scene reports loop "0" not complete.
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
            metrics_ModalPlaythroughComplete(pngIndex: loopIndex
                , pbLoopComplete: loopComplete
                , pTime: totalPlayTimeSeconds
                , pLevelAccess: totalLevelRushPlanetsFinished);

            //gather metrics
            var currentLoop = GameController.Instance.playthroughCount;
            uint levelIndex = (uint)GameController.Instance.levelData.nextLevel;
            // Mission data is looked up by the current mission number, and its id drives the
            // tutorial switch. Ids 1, 3, 6 and 8 mark tutorial steps done, and id 3 also marks the
            // three colour disk tutorials.
            var missionData = GlobalMissionController.Instance.GetMissionData(GlobalMissionController.CurrentMissionNumber);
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
            // Deaths are the sum of the red, yellow and purple counters.
            int deathCount = GameController.Instance.redIntagibleCountLevel + GameController.Instance.yellowIntagibleCountLevel + GameController.Instance.purpleIntagibleCountLevel;

            Metrics.CallEvent_MissionCompleted(route: route                 //*0.1.3.8*
                , currentLoop: currentLoop                                  //*0.1.3.8*
                , levelIndex: levelIndex                                    //*0.1.3.8*
                , invisibleTime: invisibleTime                              //*0.1.3.8*
                , powerNotUsedAmount: powerNotUsedAmount                    //*0.1.3.8*
                , levelSpeedStr: levelSpeedStr                              //*0.1.3.8*
                , powerName: powerName                                      //*0.1.3.8*
                , ResultsInsight: ResultsInsight                            //*0.1.3.8*
                , ResultsLaurel: ResultsLaurel                              //*0.1.3.8*
                , deathCount: deathCount);                                  //*0.1.3.8*
        }

        // Time scale is set to 1 again and racelines are stopped before returning to the hub.
        Time.timeScale = 1f;
        GameController.Instance.StopAllRacelines();
        GameController.Instance.ToHubFromCompletedMission();
    }
}
