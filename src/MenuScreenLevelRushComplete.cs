using UnityEngine;

public class MenuScreenLevelRushComplete : MenuScreen
{
    public Leaderboards _leaderboardsRef;

    public TorvaBexLocalizedText _rushName;
    public TMPro.TextMeshProUGUI timeText;
    public TMPro.TextMeshProUGUI bestTimeText;
    public GameObject clearedText;

    public bool failed;

    public void Failed()
    {
        failed = true;

        timeText.text = "";
    }

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);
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
