/*
 * Level rush tutorial screen: showing it records that the rush hint was seen and saves, and both
 * start handlers set up a shuffled red rush with the timer at zero before opening the Level
 * screen.
 */
using UnityEngine;

public class MenuScreenLevelRushTutorial : MenuScreen
{
    // Shown the first time Level Rush is opened: once seen, the menu goes to the rush screen itself.
    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);

        // The flag is stored on the RedRush entry's data and saved right away.
        LevelRush.GetLevelRushDataByType(LevelRush.LevelRushType.RedRush).seenHellRushHint = true;
        SaveManager.SaveGame();
    }

    /// <summary>
    /// Configures the rush without calling StartRush; StartLevelRush below also starts it.
    /// </summary>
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
