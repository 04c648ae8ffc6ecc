// The scenes a level is played through, as their scene files would hold them: the hub of the menu
// scene (MenuHolder) that Game's level setup steers, each shipped level's scene (Level1..Level3: the
// level, its LevelRefs, a player start and a win trigger, which Boot.Player.cs registers with the player's part),
// the empty Enemies and Intro scenes; and in the boot scene
// the menu cameras, the run timer the results read, the player character's rig, the menu's results
// and pause screens with their buttons, and the controller the menu's button holders animate with.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    static void BuildPlayLevel(Game game, MainMenu menu)
    {
        SceneManager.RegisterSceneBuilder(Game.MENU_SCENE_NAME, () =>
        {
            var hub = new GameObject("Hub").AddComponent<Global.Hub>();
            hub.UIController = Child<UIController>(hub.transform, "UIController");
            hub.m_playerStart = Child<Transform>(hub.transform, "PlayerStart");
            hub._handSlideController.whiteboard.whiteboardAnimator = Child<Animator>(hub.transform, "Whiteboard");
            BuildLocationCutscene();
        });
        SceneManager.RegisterSceneBuilder(Game.ENEMIES_SCENE_NAME, () => { });
        SceneManager.RegisterSceneBuilder(GameData.INTRO_SCENE_NAME, () => { });
        // The menu's cameras, which the game switches back on when it quits a level.
        new GameObject("GameCamera").AddComponent<GameCamera>();
        new GameObject("DebugTimer").AddComponent<DebugTimer>();
        // The boot scene's player character sits on its camera rig (the menu moves the rig back on resuming).
        GameSystems systems = s_Singletons.OfType<GameSystems>().FirstOrDefault();
        if (systems != null && systems._playerCharacter != null)
            systems._playerCharacter.transform.SetParent(new GameObject("PlayerRig").AddComponent<FreeRoamCameraTarget>().transform, false);
        if (menu == null) return;

        // MainMenu's results screen, with the parts its level-complete routine reaches.
        MenuScreenResults results = Child<MenuScreenResults>(menu.transform, "screenResults");
        // Its buttons as the scene wires them: replay the level, back to the hub (Boot.ReturnToHub.cs).
        results._buttonReplay = ResultsButton(results, "Replay", () => Game.Instance.PlayCurrentLevel());
        results._buttonReturnToHub = ResultsButton(results, "Return To Hub", ReturnToHub);
        Wire(results, 3);
        menu._screenResults = results;
        // The level-complete animation waits paused until the screen plays it.
        results._levelCompleteAnimator.speed = 0f;
        Child<LeaderboardsAndLevelInfo_ListEntry>(results.leaderboardsAndLevelInfoRef.transform, "ListEntry");
        results.gameObject.SetActive(false);

        // MainMenu's pause screen, its buttons wired as the scene's are: resume, restart the level, quit to the title.
        MenuScreenPause pause = Child<MenuScreenPause>(menu.transform, "screenPause");
        menu._screenPause = pause;
        foreach ((string label, UnityEngine.Events.UnityAction onClick) in new (string, UnityEngine.Events.UnityAction)[]
        {
            ("Resume", () => menu.PauseGameFromEventSystem(false)),
            ("Restart Level", () => { menu.OnPressButtonReplayLevel(); Game.Instance.PlayCurrentLevel(); }),
            ("Quit To Title", () => { menu.OnPressButtonReplayLevel(); Game.Instance.QuitToTitle(); }),
        })
        {
            UnityEngine.UI.Button button = Child<UnityEngine.UI.Button>(pause.transform, label);
            button.onClick.AddListener(onClick);
            Child<TMPro.TextMeshProUGUI>(button.transform, "Text").text = label;
        }
        pause.gameObject.SetActive(false);

        // Each campaign button's holder beside it, as the scene's button prefab holds one.
        foreach (MenuButtonCampaign button in menu._screenCampaign._campaignButtons)
        {
            button._menuButtonHolder = button.gameObject.AddComponent<MenuButtonHolder>();
            button._menuButtonHolder.localizedText = Localized(button._menuButtonHolder.buttonTextRef, "").GetComponent<TorvaBexLocalizedText>();
        }
        // The menu's button holders animate through the button controller, whose states carry a StateTracker.
        var buttonController = new RuntimeAnimatorController { behaviours = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<StateTracker>() } };
        foreach (MenuButtonHolder holder in menu.GetComponentsInChildren<MenuButtonHolder>(true))
            if (holder.animatorRef != null && holder.animatorRef.runtimeAnimatorController == null) holder.animatorRef.runtimeAnimatorController = buttonController;
    }

    static MenuButtonHolder ResultsButton(MenuScreenResults results, string label, UnityEngine.Events.UnityAction onClick)
    {
        MenuButtonHolder holder = Child<MenuButtonHolder>(results.transform, label);
        holder.buttonTextRef.text = label;
        holder.buttonRef.onClick.AddListener(onClick);
        return holder;
    }

    /// <summary>A level's scene: the level itself, its LevelRefs (its index in its level set), where the player
    /// starts, and the trigger that wins it.</summary>
    static void BuildLevelScene(LevelData level)
    {
        new GameObject("Level").AddComponent<Scene>();
        new GameObject("LevelRefs").AddComponent<LevelRefs>().levelID = level.Slot;
        new GameObject("PlayerStart").transform.position = Vector3.zero;
        var win = new GameObject("PlayerWinTrigger");
        win.transform.position = new Vector3(0f, 0f, 20f);
        win.AddComponent<BoxCollider>().isTrigger = true;
        win.AddComponent<PlayerWinTrigger>();
    }
}
