using UnityEngine;

public class MenuScreenLevelRushTutorial : MenuScreen
{
    public void OnPressStart()
    {
        LevelRush.instance.SetShuffle(true);
        LevelRush.instance.SetLevelRushType(LevelRush.LevelRushType.AllRed, false);
        LevelRush.instance.SetTime(0, 0, 0);

        MenuManager.instance.ChangeScreen(MenuManager.Screens.Level, true, true);
    }

    public void StartLevelRush()
    {
        LevelRush.instance.SetShuffle(true);
        LevelRush.instance.SetLevelRushType(LevelRush.LevelRushType.AllRed, false);
        LevelRush.instance.SetTime(0, 0, 0);
        LevelRush.instance.StartRush();

        MenuManager.instance.ChangeScreen(MenuManager.Screens.Level, true, true);
    }
}
