// Job "save and load": GameDataManager keeps progress and settings in persistentDataPath and reads them back after a restart.
using System.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests : EngineTest
{
    public SaveLoadTests()
    {
        // The game data asset the scene would reference (SaveGame reaches it as the GameData singleton).
        Assert.NotNull(Resources.Load<GameData>("GameData/GameData"));
        Restart();
    }

    // What a restart clears: the loaded data and the flags that skip loading it again.
    static void Restart()
    {
        GameDataManager.m_initializedSaveData = false;
        GameDataManager.m_initializedPrefs = false;
        GameDataManager.saveData = null;
        GameDataManager.prefs = null;
        GameDataManager.hubVariables = null;
    }

    [Fact]
    public void ProgressAndSettingsSurviveARestartAndDeleteStartsFresh()
    {
        bool loaded = false;
        GameDataManager.LoadGame(() => loaded = true);
        GameDataManager.LoadPrefs(() => { });
        Assert.True(loaded);
        Assert.True(GameDataManager.saveData.freshFile);
        Assert.Equal(1f, GameDataManager.prefs.volMusic);

        GameDataManager.SetHubVariable("VAR_TEST", 3);
        GameDataManager.prefs.volMusic = 0.5f;
        GameDataManager.SavePrefs();
        GameData.instance.SetGameVariable(Game.HUB_VARIABLE_MISSION_IN_PROGRESS, "true");
        GameData.instance.SaveGameVariables();
        Assert.True(File.Exists(Path.Combine(DataPath, GameDataManager.PLAYERSAVEDATA_KEY)));
        Assert.DoesNotContain("VAR_TEST", File.ReadAllText(Path.Combine(DataPath, GameDataManager.PLAYERSAVEDATA_KEY)));

        EngineLoop.Reset();
        Resources.Load<GameData>("GameData/GameData");
        Restart();
        GameDataManager.LoadGame(() => { });
        GameDataManager.LoadPrefs(() => { });
        Assert.Equal("true", GameData.instance.GetGameVariable(v => v.variableName == Game.HUB_VARIABLE_MISSION_IN_PROGRESS));
        Assert.Equal(3, GameDataManager.hubVariables["VAR_TEST"]);
        Assert.Equal(0.5f, GameDataManager.prefs.volMusic);
        Assert.Single(GameDataManager.saveData.level);

        GameDataManager.DeleteSaveGameData();
        Restart();
        GameDataManager.LoadGame(() => { });
        Assert.False(GameDataManager.hubVariables.ContainsKey("VAR_TEST"));
    }

    [Fact]
    public void CampaignProgressSurvivesARestart()
    {
        GameDataManager.LoadGame(() => { });
        GameData.instance.campaigns[0].missions[0].levels[0].stats._medalAchieved = 2;
        GameDataManager.SaveLevelStats();
        SaveManager.instance.currentCampaign.SetFarthestMission(1, false);

        EngineLoop.Reset();
        Resources.Load<GameData>("GameData/GameData");
        Restart();
        GameDataManager.LoadGame(() => { });
        Assert.Equal(1, SaveManager.instance.currentCampaign.GetFarthestMission());
        Assert.Equal(2, GameDataManager.saveData.level[0].missions[0].medals[0]);
    }

    // Only a file that reads empty is taken for no save (the defaults); a garbled one is not deciphered into them.
    [Fact]
    public void AnEmptyFileLoadsTheDefaultsAndAGarbledOneThrows()
    {
        File.WriteAllText(Path.Combine(DataPath, GameDataManager.PLAYERSAVEPREFS_KEY), "");
        GameDataManager.LoadPrefs(() => { });
        Assert.Equal(1f, GameDataManager.prefs.volMusic);

        File.WriteAllText(Path.Combine(DataPath, GameDataManager.PLAYERSAVEDATA_KEY), "not a save");
        Assert.ThrowsAny<System.Exception>(() => GameDataManager.LoadGame(() => { }));
        Assert.False(GameDataManager.m_initializedSaveData);
    }
}
