/*
 * Directs the running level: the game state, the active player character, the module the
 * camera focuses, the level freeze, melee modes, the dialogue object loaded for the level, and
 * the menu state and actor the menu opens on when the level hands back to it.
 */
using UnityEngine;

public class LevelDirector : MonoBehaviour
{
    static LevelDirector s_instance;
    public GameState _gameState = GameState.TitleMenu;
    public PlayerCharacter _activeCharacter;
    public LevelModule _moduleFocused;
    public ModeMelee _modeMelee;
    public bool _isConfinedLevel;
    public bool _levelFrozen;
    public bool _running = true;
    public MainMenu.State _initialMenuState = MainMenu.State.Title;
    public ActorData _initialMenuActor;
    public Object _dialogueObject;
    public System.Action OnAttackComplete;

    public static LevelDirector Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<LevelDirector>();
        return s_instance;
    }

    public GameState GetGameState() => _gameState;
    public void SetGameState(GameState state) => _gameState = state;
    public PlayerCharacter GetActiveCharacter()
    {
        if (_activeCharacter == null)
            _activeCharacter = FindObjectOfType<PlayerCharacter>();
        return _activeCharacter;
    }
    public LevelModule GetModuleFocused() => _moduleFocused;
    public bool GetIsConfinedLevel() => _isConfinedLevel;
    public MainMenu.State GetInitialMenuState() => _initialMenuState;
    public void SetDefaultInitialMenuState(MainMenu.State state) => _initialMenuState = state;
    public void SetDefaultInitialMenuActor(ActorData actor) => _initialMenuActor = actor;

    public ModeMelee GetModeMelee()
    {
        if (_modeMelee == null)
            _modeMelee = gameObject.AddComponent<ModeMelee>();
        return _modeMelee;
    }

    // Freezing stops the level's time (the menus run on unscaled time).
    public void SetLevelFreeze(bool freeze)
    {
        _levelFrozen = freeze;
        Time.timeScale = freeze ? 0f : 1f;
    }

    public void StopLevelDirector()
    {
        _running = false;
        _gameState = GameState.InMenu;
    }

    // Ends a pending attack at once, as if its animation had completed.
    public void ForceInvokeAttackComplete()
    {
        OnAttackComplete?.Invoke();
        OnAttackComplete = null;
    }

    // The loaded dialogue (a story asset) plays on the menu's dialogue screen, shown over the level; its end completes the cutscene system's dialogue.
    public void LoadDialogueObject(Object dialogueObject)
    {
        _dialogueObject = dialogueObject;
        if (dialogueObject is TextAsset story)
        {
            MenuScreenDialogue screen = MainMenu.Instance()._screenDialogue;
            screen.Enable();
            screen.PlayStory(story.text, "", GameSystems.Instance().GetCutsceneSystem().Complete);
        }
    }
    public void UnloadDialogueObject() => _dialogueObject = null;
}
