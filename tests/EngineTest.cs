// Base of the tests: a fresh engine stand-in and a temporary data folder for each test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected readonly string DataPath;

    protected EngineTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        EngineLoop.Reset();
        ResetGameStatics();
    }

    // A destroyed singleton blocks Instance for the rest of the process, and the save's load flags
    // are static: each start of the game in a test is a fresh one.
    protected static void ResetGameStatics()
    {
        Singleton<Game>.applicationIsQuitting = false;
        Singleton<Audio>.applicationIsQuitting = false;
        Singleton<AudioMixController>.applicationIsQuitting = false;
        Singleton<UpdateManager>.applicationIsQuitting = false;
        GameDataManager.m_initializedSaveData = false;
        GameDataManager.m_initializedPrefs = false;
        GameDataManager.powerPrefs = null;
        // A rush left running by the last start would make the next level a rush's.
        LevelRush.ClearLevelRushStats();
        // The level cheats (unlocklevels) are a session's: left on, they keep achievements' stats from counting.
        GS.unlockLevels = false;
        // The actor assets the registry loaded went with the last engine.
        typeof(GameActorRegistry).GetField("s_actors", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
