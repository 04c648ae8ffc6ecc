/*
 * The other half of GameDataManager: the level stats view, applying the input and accessibility
 * prefs, the publisher's cloud copy of the save, and the stats dictionaries read from and written to the save data.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class GameDataManager
{
    public static ControlType controlType;

    // The stats with their summary slots filled: medals[0] the best time (centiseconds), medals[1] the medal.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LevelStats GetLevelInformations(LevelStats stats)
    {
        if (stats == null) return new LevelStats();
        if (stats.medals == null || stats.medals.Length < 2) stats.medals = new int[2];
        stats.medals[0] = (int)Utils.ConvertMicrosecondsToCentiseconds(stats._timeBestMicroseconds);
        stats.medals[1] = stats._medalAchieved;
        return stats;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyInputControlType(ControlType type)
    {
        controlType = type;
    }

    // The player's rebinds (the overrides the control mapper saved in the prefs) on the scene's input actions.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyControlOverrides()
    {
        UnityEngine.InputSystem.PlayerInput input = InputManagerHelpers.PlayerInput;
        if (input != null && input.actions != null)
            UnityEngine.InputSystem.InputActionRebindingExtensions.LoadBindingOverridesFromJson(input.actions, prefs.controlOverrideJson ?? "");
    }

    // The language chosen in the options (kept in the prefs; none chosen is the default, English) on the
    // localization lord and every label.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyLanguagePrefs()
    {
        TorvaBexLocalizedTextLord lord = TorvaBexLocalizedTextLord.i;
        lord.currentLanguage = string.IsNullOrEmpty(prefs.language) ? TorvaBexLocalizedTextLord.ENGLISH : prefs.language;
        lord.langIndex = lord.GetLangIndex(lord.currentLanguage);
        lord.OnLanguageSet();
    }

    // The prefs where the game reads them: the player cameras' field of view, the volumes on the mixer,
    // the mouse sensitivity on the player's mouse looks (their own 0.1 is sensitivity 1) and lock-on on
    // the HUD toggle that target assist loads.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyPlayerPrefs()
    {
        PlayerCamera.LoadPrefsForAllPlayerCameras();
        if (AudioMixController.Instance != null)
        {
            AudioMixController.Instance.SetVolume("MasterVolume", prefs.volMaster);
            AudioMixController.Instance.SetVolume("MusicVolume", prefs.volMusic);
            AudioMixController.Instance.SetVolume("SFXVolume", prefs.volSFX);
        }
        foreach (MouseLook look in Object.FindObjectsOfType<MouseLook>(true))
            look.sensitivity = 0.1f * prefs.mouseSensitivity;
        if (RM.ui) RM.ui.lockOnTargetToggle.value = prefs.lockOnEnabled;
        foreach (TargetAssist assist in Object.FindObjectsOfType<TargetAssist>(true))
            assist.LoadPrefs();
    }

    // The prefs keep no accessibility option yet, so the accessible-text switch
    // (UpdateManager.AccessibilityText) keeps the value the options screen gave it.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyAccessibilityPrefs()
    {
    }

    // This build has no publisher cloud: the local files are the only copy.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SavePublisherCloud()
    {
        Debug.Log("GameDataManager :: no publisher cloud, save kept locally");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteSavePublisherCloud()
    {
        Debug.Log("GameDataManager :: no publisher cloud, nothing to delete");
    }

    // Fills the static stats dictionaries from the save data just read.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadSaveDataDictionaries()
    {
        campaignStats = new Dictionary<string, CampaignStats>();
        missionStats = new Dictionary<string, MissionStats>();
        levelStats = new Dictionary<string, LevelStats>();
        cardShowcase = new Dictionary<string, bool>();
        hubVariables = new Dictionary<string, int>();
        relationships = new Dictionary<string, RelationshipStats>();
        saveData.campaignStats?.Load(campaignStats);
        saveData.missionStats?.Load(missionStats);
        saveData.levelStats?.Load(levelStats);
        saveData.cardShowcase?.Load(cardShowcase);
        saveData.hubVariables?.Load(hubVariables);
        saveData.relationships?.Load(relationships);
        // Each level's saved stats (best time, medal) back on its level, with its insight xp and its insight and personal ghost switches.
        foreach (LevelData level in GameData.AllLevels())
            if (level != null && levelStats.TryGetValue(level.levelID, out LevelStats saved) && saved != null)
            {
                level.stats = saved;
                level.insightEnabled = saved._insightEnabled;
                level.personalGhostEnabled = saved._personalGhostEnabled;
                level.insightXp = saved._insightXp;
            }
        // The level rushes' unlocks and best times, in LevelRushType order (White to Mikey).
        if (saveData.levelRushes != null && saveData.levelRushes.Length == 5 && GameData.instance != null)
        {
            GameData.instance.whiteRush = saveData.levelRushes[0];
            GameData.instance.redRush = saveData.levelRushes[1];
            GameData.instance.violetRush = saveData.levelRushes[2];
            GameData.instance.yellowRush = saveData.levelRushes[3];
            GameData.instance.mikeyRush = saveData.levelRushes[4];
        }
    }

    // Writes the static stats dictionaries back into the save data before it is saved.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void StoreSaveDataDictionaries()
    {
        levelStats ??= new Dictionary<string, LevelStats>();
        foreach (LevelData level in GameData.AllLevels())
        {
            if (level == null || string.IsNullOrEmpty(level.levelID)) continue;
            if (!levelStats.TryGetValue(level.levelID, out LevelStats stats) || stats == null)
                levelStats[level.levelID] = stats = level.stats ?? new LevelStats();
            stats._insightEnabled = level.insightEnabled;
            stats._personalGhostEnabled = level.personalGhostEnabled;
            stats._insightXp = level.insightXp;
        }
        (saveData.campaignStats ??= new SerializableDictionary<string, CampaignStats>()).Save(campaignStats ?? new Dictionary<string, CampaignStats>());
        (saveData.missionStats ??= new SerializableDictionary<string, MissionStats>()).Save(missionStats ?? new Dictionary<string, MissionStats>());
        (saveData.levelStats ??= new SerializableDictionary<string, LevelStats>()).Save(levelStats ?? new Dictionary<string, LevelStats>());
        (saveData.cardShowcase ??= new SerializableDictionary<string, bool>()).Save(cardShowcase ?? new Dictionary<string, bool>());
        (saveData.hubVariables ??= new SerializableDictionary<string, int>()).Save(hubVariables ?? new Dictionary<string, int>());
        (saveData.relationships ??= new SerializableDictionary<string, RelationshipStats>()).Save(relationships ?? new Dictionary<string, RelationshipStats>());
        GameData gameData = GameData.instance;
        if (gameData != null)
            saveData.levelRushes = new[] { gameData.whiteRush, gameData.redRush, gameData.violetRush, gameData.yellowRush, gameData.mikeyRush };
    }
}
