/*
 * The session controller: holds the game data and the level being played, starts levels and
 * campaigns (loading the level's scene), replays a level, goes back to the hub or the title,
 * tracks the run's counters (playthroughs, intangible counts per colour, total play time, level
 * rush progress per planet), clears race lines and
 * camera effects, switches the level's environments and teleports the player between them, and hands the menu controller to buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public enum InternalState
    {
        TitleScreen,
        Hub,
        Level,
    }

    public static GameController Instance;

    public InternalState state;
    public string titleSceneName = "Title";
    public string hubSceneName = "Hub";
    public GameData gameData;
    public LevelData levelData;
    public LevelData startingLevel;
    public CampaignData currentCampaign;
    public DialogueLibrary dialogueLibrary;
    public string lockedMenuPopupSFX = "SFX_Menu_Locked";
    public int playthroughCount;
    public int redIntagibleCountLevel;
    public int yellowIntagibleCountLevel;
    public int purpleIntagibleCountLevel;
    public int environmentIndex;
    public GameObject[] environments;
    public Intangible intagible;
    // Where each level of the hub starts, in level order.
    public Transform[] levelPositions = new Transform[0];
    public MissionSelectData missionSelectData = new MissionSelectData();
    // The saved level rush progress of each planet, in planet order.
    public List<LevelRushData.SavedData> levelRushSaves = new List<LevelRushData.SavedData>();

    public void Awake()
    {
        Instance = this;
    }

    public void Update()
    {
        missionSelectData.totalPlaySeconds += Time.unscaledDeltaTime;
        // One timer runs through every level of a level rush; the run's level timer runs in each level.
        if (state == InternalState.Level)
        {
            LevelRush.UpdateLevelRushTimerMicroseconds(LevelRush.GetCurrentLevelRushTimerMicroseconds() + (long)(Time.deltaTime * 1000000f));
            RunManager.Instance.speedrunLevelTimer += Time.deltaTime;
        }
    }

    // The planet's saved level rush progress, or null past the last planet.
    public LevelRushData.SavedData LoadLevelRushData(int planetIndex)
    {
        return planetIndex >= 0 && planetIndex < levelRushSaves.Count ? levelRushSaves[planetIndex] : null;
    }

    public MenuController MenuController()
    {
        return global::MenuController.Instance;
    }

    // Seconds from a time kept in hundredths.
    public static float ReducedTimeInSeconds(int centiseconds)
    {
        return centiseconds / 100f;
    }

    public void ChangeState(InternalState newState)
    {
        state = newState;
        if (newState == InternalState.TitleScreen)
            SceneManager.LoadScene(titleSceneName);
        else if (newState == InternalState.Hub)
            SceneManager.LoadScene(hubSceneName);
    }

    // Plays the campaign from its first mission's first level.
    public void StartCampaign(CampaignData campaign)
    {
        currentCampaign = campaign;
        PlayerPrefs.SetInt("CAMPAIGN", GameData.instance.campaigns.IndexOf(campaign)); // the campaign being played, which the hub reads
        startingLevel = campaign.missionData.Count > 0 ? Enumerable.FirstOrDefault(campaign.missionData[0].levels) : null;
        if (startingLevel != null)
            StartLevel();
    }

    // Plays the starting level through the game's level setup, as the level select does (from the archive).
    public void StartLevel()
    {
        levelData = startingLevel;
        Game.Instance.PlayLevel(startingLevel, true);
    }

    public void LoadLevel(string levelID)
    {
        LoadLevel(gameData.GetLevelData(levelID));
    }

    // The level's scene loads beside the boot and menu scenes, in place of the level played before,
    // and becomes the active scene, its environment the one shown (as Game's own level setup loads levels); the level timer starts then,
    // and the level's win action is registered.
    public void LoadLevel(LevelData newLevel)
    {
        UnloadLevel();
        levelData = newLevel;
        redIntagibleCountLevel = yellowIntagibleCountLevel = purpleIntagibleCountLevel = 0;
        environmentIndex = 0;
        state = InternalState.Level;
        string sceneName = newLevel.levelScene.SceneName;
        if (EnvironmentManager.Instance != null) EnvironmentManager.Instance.OnLoadLevel();
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive).completed += op =>
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
            if (EnvironmentManager.Instance != null) EnvironmentManager.Instance.SetActiveScene(sceneName);
            RunManager.Instance.speedrunLevelTimer = 0f;
            // The level in progress is won through Game's win key (its winAction).
            if (Game.Instance != null)
                Game.Instance.winAction = () => GoalConditionVictory.SimulateWinning();
        };
    }

    // The level played leaves: its scene unloads (the level stays the one played, for a replay).
    public void UnloadLevel()
    {
        if (levelData != null && SceneManager.GetSceneByName(levelData.levelScene.SceneName).isLoaded)
            SceneManager.UnloadSceneAsync(levelData.levelScene.SceneName);
    }

    public void ReplayLevel()
    {
        playthroughCount++;
        LoadLevel(levelData);
    }

    public void ToHubFromCompletedMission()
    {
        levelData = null;
        ChangeState(InternalState.Hub);
    }

    // Fades out and removes the race lines drawn in the level (the objects under this controller's Racelines).
    public void StopAllRacelines(float fadeTime = 0f)
    {
        Transform racelines = transform.Find("Racelines");
        if (racelines == null)
            return;
        foreach (Transform raceline in racelines)
            Destroy(raceline.gameObject, fadeTime);
    }

    // Removes the level's camera effects (the objects under this controller's Level_Camera_Effect).
    public void DestroyCameraEffects()
    {
        Transform effects = transform.Find("Level_Camera_Effect");
        if (effects == null)
            return;
        foreach (Transform effect in effects)
            Destroy(effect.gameObject);
    }

    // Index of the hub level whose start is nearest the position (0 when there are none).
    public int FindClosestLevelIndex(Vector3 position)
    {
        int closest = 0;
        for (int i = 1; i < levelPositions.Length; i++)
        {
            if ((levelPositions[i].position - position).sqrMagnitude < (levelPositions[closest].position - position).sqrMagnitude)
                closest = i;
        }
        return closest;
    }

    // Shows only the given environment of the level and puts the player at the object named by
    // the teleport ID, moved by the offset.
    public void TeleportPlayerToTeleportTrigger(int newEnvironmentIndex, Vector3 offset, string teleportID)
    {
        environmentIndex = newEnvironmentIndex;
        for (int i = 0; i < environments.Length; i++)
            environments[i].SetActive(i == newEnvironmentIndex);
        GameObject target = GameObject.Find(teleportID);
        if (target != null && Player.instance != null)
            Player.instance.transform.position = target.transform.position + offset;
    }
}
