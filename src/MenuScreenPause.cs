/*
 * Pause-menu screen that, through CompleteMission, ends the current mission. It resumes normal
 * time, saves progress, fades out, plays any post-level conversation, reports a mission-completed
 * metric and then replays the level. OnEndingDialogueComplete is a second way into the same
 * coroutine.
 */
using UnityEngine;

public class MenuScreenPause : MenuScreen
{
    public GameObject _buttonReturnToHub;
    public GameObject _buttonRestartLevel;
    public GameObject _buttonArchive;
    public GameObject _buttonShop;
    public GameObject _buttonRestartLevelRush;
    public GameObject _buttonPlayNextLevel;
    public GameObject _buttonCompleteMission;


    public override void OnSetVisible(bool animate)
    {
    }

    public void CompleteMission()
    {
        StartCoroutine(CompleteMission_Co());
    }

    public System.Collections.IEnumerator CompleteMission_Co()
    {
        // Time scale is reset first, so gameplay and scaled timers run at normal speed from here
        // on.
        Time.timeScale = 1f;
        MenuController.Instance.ToggleScreensEnabled();
        SaveDataManager.Instance.SaveProgress();
        ScreenFader.Instance.SetFade(true);
        GameController.Instance.DestroyCameraEffects();
        var levelData = GameController.Instance.levelData;
        var endingTrigger = levelData.conversationAfterLevel;
        // Only levels with a post-level conversation wait here. The coroutine yields each frame
        // until the dialogue reports it can be escaped, then starts the ending scene; with no
        // conversation it goes straight on.
        if (endingTrigger != null)
        {
            DialogueController.Instance.StartEndingDialogue(endingTrigger);
            yield return new WaitUntil(() => DialogueController.ReadyToEscape);
            StorySceneController.Instance.EndingScenePlayback();
        }
        MusicController.Instance.StopAllMusic();

        var route = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        //metrics.
        var currentLoop = GameController.Instance.playthroughCount;
        uint levelIndex = (uint)GameController.Instance.levelData.nextLevel;
        float invisibleTime = GameController.Instance.intagible.GetInvisibleDurationSeconds();
        // Powers obtained minus powers used this level; e.g. 5 obtained and 3 used reports 2.
        int powerNotUsedAmount = GameController.Instance.levelData.powerObtainedCount - GameController.Instance.levelData.powerUsedCount;
        string levelSpeedStr = GameController.Instance.levelData.levelRushSpeed.ToString().ToLower();
        string powerName = GameController.Instance.levelData.startingPower.ToString().ToLower();
        int ResultsInsight = levelData.InsightEarned;
        int ResultsLaurel = levelData.MoneyEarned;
        // The death count is the sum of the three colour counters kept by the game controller;
        // e.g. 1 red, 0 yellow and 2 purple gives 3.
        int deathCount = GameController.Instance.redIntagibleCountLevel + GameController.Instance.yellowIntagibleCountLevel + GameController.Instance.purpleIntagibleCountLevel;
        Metrics.CallEvent_MissionCompleted(route: route
            , currentLoop: currentLoop
            , levelIndex: levelIndex
            , invisibleTime: invisibleTime
            , powerNotUsedAmount: powerNotUsedAmount
            , levelSpeedStr: levelSpeedStr
            , powerName: powerName
            , ResultsInsight: ResultsInsight
            , ResultsLaurel: ResultsLaurel
            , deathCount: deathCount);
        Time.timeScale = 1f;
        GameController.Instance.StopAllRacelines();
        // Racelines are stopped before the level is replayed, with time scale set back to 1 just
        // before.
        GameController.Instance.ReplayLevel();
    }

    public void OnEndingDialogueComplete()
    {
        CompleteMission();
    }

}
