/*
 * Entry point to the game's running systems: the level director, cutscenes, confinement areas,
 * menu input, unlocks, the menu and the player's character. Each is the live one in the scene,
 * found on first use.
 */
using UnityEngine;

public class GameSystems : MonoBehaviour
{
    static GameSystems s_instance;
    public LevelDirector _levelDirector;
    public CutsceneSystem _cutsceneSystem;
    public ConfinementSystem _confinementSystem;
    public GameInputSystem _inputSystem;
    public UnlockSystem _unlockSystem;
    public PlayerCharacter _playerCharacter;

    public static GameSystems Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<GameSystems>();
        return s_instance;
    }

    static T Find<T>(ref T system) where T : Object
    {
        if (system == null)
            system = FindObjectOfType<T>();
        return system;
    }

    public LevelDirector GetLevelDirector() => Find(ref _levelDirector);
    public CutsceneSystem GetCutsceneSystem() => Find(ref _cutsceneSystem);
    public ConfinementSystem GetConfinementSystem() => Find(ref _confinementSystem);
    public GameInputSystem GetInputSystem() => Find(ref _inputSystem);
    public UnlockSystem GetUnlockSystem() => Find(ref _unlockSystem);
    public PlayerCharacter GetPlayerCharacter() => Find(ref _playerCharacter);
    public MainMenu GetMenuManager() => MainMenu.Instance();
}
