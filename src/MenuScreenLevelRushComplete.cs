using UnityEngine;

public class MenuScreenLevelRushComplete : MenuScreen
{
    public Leaderboards _leaderboardsRef;

    public TorvaBexLocalizedText _rushName;
    public TMPro.TextMeshProUGUI timeText;
    public TMPro.TextMeshProUGUI bestTimeText;
    public GameObject clearedText;

    public bool failed;

    // The rushes' name keys, in LevelRushType order.
    static readonly string[] RushNames = { "", "WHITE", "RED", "VIOLET", "YELLOW", "MIKEY" };

    public void Failed()
    {
        failed = true;

        timeText.text = "";
    }

    // Shows the rush just completed: its name, its total time (none when it failed) and the best time kept
    // for it; a completed rush's time is uploaded to its leaderboard.
    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);

        LevelRushStats stats = LevelRush.GetCompletedLevelRushStats();
        LevelRushData data = LevelRush.GetLevelRushDataByType(stats.levelRushType);

        _rushName.localizationKey = "Interface/RUSH_NAME_" + RushNames[(int)stats.levelRushType];
        _rushName.Localize();
        clearedText.SetActive(!failed);
        if (!failed)
            timeText.text = Game.GetTimerFormatted(stats.currentTimerMicroseconds);
        bestTimeText.text = data.levelRushComplete ? Game.GetTimerFormatted(-data.levelRushCompleytedTime) : "";
        if (!failed)
            LeaderboardIntegrationSteam.UploadScore_LevelRush(stats.levelRushType, stats.heavenRush, _leaderboardsRef);
    }

    public void OnBackButtonPressed()
    {
        MenuManager.instance.EscapeHierarchy();
    }

    public void OnRestartButtonPressed()
    {
        LevelRush.instance.RestartRush();
    }
}
