// The boot and menu scenes' part: creates the objects those scenes would hold and wires their
// references as the scenes would: each object a GameObject named after its component; a
// reference to one of the game's components is wired to the live one of that type (the scene's
// singleton) or, for a part the object owns (MainMenu's screens, a screen's panels), to a child
// GameObject holding that component. The data assets the scenes reference load from src/Resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    static readonly Assembly GameAssembly = typeof(SpringFloat).Assembly;

    /// <summary>The boot scene's objects: Game, the menu, and the singletons the menu's startup calls.</summary>
    static readonly string[] BootComponents =
    {
        "UpdateManager", "Game", "GameSystems", "GameController", "MenuController", "CRT",
        "PostProcessManager", "MenuScreenTransition", "PlayerData", "MiracleRig", "LevelLoader", "GlobalScripts",
        "Globals", "AudioManager", "PlayerInventory", "PostProcessingAnimator", "MenuScreenManager", "GameControllerBase",
        "TorvaBexInputAssigner", "TorvaBexEventMgr", "MainMenu",
    };

    /// <summary>How deep owned parts are wired below a boot object: MainMenu's screens; a screen's own parts
    /// only where the title path reaches them (BuildMenuScreens).</summary>
    const int WireDepth = 1;

    /// <summary>The project's named layers, as its tag manager settings hold them (the game's Layers reads them by name):
    /// the player, characters, breakables, spawned projectiles (Ingame, then Kill), ground.</summary>
    public const int PlayerLayer = 8, CharactersLayer = 9, FragileEnvironmentLayer = 10, IngameLayer = 11, KillLayer = 12, GroundLayer = 13;

    public static void NameLayers()
    {
        LayerMask.SetLayerName(PlayerLayer, "Player");
        LayerMask.SetLayerName(CharactersLayer, "Characters");
        LayerMask.SetLayerName(FragileEnvironmentLayer, "FragileEnvironment");
        LayerMask.SetLayerName(IngameLayer, "Ingame");
        LayerMask.SetLayerName(KillLayer, "Kill");
        LayerMask.SetLayerName(GroundLayer, "Ground");
    }

    public static void Start()
    {
        NameLayers();
        // The scenes Game's initialization loads additively: what the menu needs is already in the boot
        // scene, so it loads empty; the audio scene holds Audio (Boot.Audio.cs).
        SceneManager.RegisterSceneBuilder(Game.MENU_SCENE_NAME, () => { });
        SceneManager.RegisterSceneBuilder(Game.AUDIO_SCENE_NAME, BuildAudioScene);
        EngineLoop.Build(() =>
        {
            var created = s_Singletons;
            created.Clear();
            s_Parts.Clear();
            foreach (string name in BootComponents)
            {
                Type type = FindType(name);
                if (type == null || !typeof(Component).IsAssignableFrom(type)) continue;
                created.Add(new GameObject(name).AddComponent(type));
            }
            foreach (Component c in created) Wire(c, WireDepth);
            GlobalScripts scripts = created.OfType<GlobalScripts>().FirstOrDefault();
            if (scripts != null)
            {
                scripts.gameObject.AddComponent<PostProcessController>();
                scripts.mainCamera.gameObject.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>();
                scripts.mainCamera.gameObject.AddComponent<UnityEngine.Rendering.Volume>();
                // The scene's main camera (Camera.main), with the post-process layer the menu switches.
                scripts.mainCamera.tag = "MainCamera";
                scripts.mainCamera.gameObject.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessLayer>();
            }
            MainMenu menu = created.OfType<MainMenu>().FirstOrDefault();
            if (menu != null) BuildMenuScreens(menu);
            if (menu != null) BuildCredits(menu);
            if (menu != null) BuildRelationships(menu);
            if (menu != null) BuildInventory(menu);
            Game game = created.OfType<Game>().FirstOrDefault();
            if (game != null)
            {
                GameData gameData = Resources.Load<GameData>("GameData/GameData");
                if (gameData != null) game.SetGameData(gameData, game._dialogueData);
                if (gameData != null && menu != null) BuildCampaignButtons(menu._screenCampaign, gameData);
                if (gameData != null && menu != null) BuildLevelRush(menu, gameData);
                if (gameData != null && menu != null) BuildTips(menu, gameData);
            }
            if (menu != null) BuildDialogue(menu, game);
            BuildPlayLevel(game, menu);
            BuildReturnToHub(menu);
            BuildPlayer(game);
            if (menu != null) BuildLeaderboards(menu);
            if (menu != null) BuildGlobalNeonScore(menu);
            BuildGhosts();
            BuildEnemies();
            BuildBreakables();
            BuildBoss(game);
            if (menu != null && game != null) BuildMenuPaths(menu, game._gameData);
            if (menu != null && game != null) BuildShopLocation(menu);
            BuildEffects(menu);
        });
        EngineLoop.Build(BuildConsole);
        AfterRelationshipsAwake();
    }

    /// <summary>Wires each null reference of c to one of the game's components: the live one of that
    /// type, else (depth left) a new child GameObject named after the field holding one.</summary>
    static readonly List<Component> s_Singletons = new List<Component>();
    // The parts made so far: one of each type, as the scene holds one of each screen.
    static readonly List<Component> s_Parts = new List<Component>();

    public static void Wire(Component c, int depth)
    {
        for (Type t = c.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                Type ft = f.FieldType;
                if (ft.Assembly != GameAssembly || !typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract) continue;
                if (f.GetValue(c) as UnityEngine.Object != null) continue;
                Component live = s_Singletons.FirstOrDefault(s => s != null && ft.IsInstanceOfType(s))
                    ?? s_Parts.FirstOrDefault(p => p != null && p.GetType() == ft);
                if (live != null) { f.SetValue(c, live); continue; }
                if (depth <= 0) continue;
                var child = new GameObject(f.Name.TrimStart('_'));
                child.transform.SetParent(c.transform, false);
                Component part = child.AddComponent(ft);
                f.SetValue(c, part);
                s_Parts.Add(part);
                Wire(part, depth - 1);
            }
    }

    /// <summary>The screens' UI children the menu's code reaches: the options screen's one panel, the
    /// title screen's heading and buttons (each wired to its MainMenu handler, as the scene's buttons are).</summary>
    static void BuildMenuScreens(MainMenu menu)
    {
        // The menu sits under the camera rig the menu steers (SetState reaches it as its parent).
        menu.transform.SetParent(new GameObject("MenuCameraRig").AddComponent<FreeRoamCameraTarget>().transform, false);
        // The menu canvas the screens sit on, and the event system with the input module that drives the button holders.
        Canvas canvas = menu.gameObject.AddComponent<Canvas>();
        var eventSystem = new GameObject("EventSystem");
        eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
        HostInputModule module = eventSystem.AddComponent<HostInputModule>();
        GameControllerBase controller = s_Singletons.OfType<GameControllerBase>().FirstOrDefault();
        if (controller != null) { controller._canvasMenu = canvas; controller._buttonHolderInputModule = module; }
        Wire(menu._screenLoading, 1);
        // The scene keeps the staging and relationship screens' objects off until the menu shows them.
        menu._screenStaging.gameObject.SetActive(false);
        menu._screenRelationship.gameObject.SetActive(false);
        // The loading screen's progress row: a dot and a cross-hair per stop, a line between stops.
        MenuScreenLoading loading = menu._screenLoading;
        loading.m_dotsStartPositions = new[] { new Vector3(0f, 0f, 0f), new Vector3(100f, 0f, 0f), new Vector3(200f, 0f, 0f), new Vector3(300f, 0f, 0f) };
        loading.m_crossHairs = Enumerable.Range(0, 4).Select(i => Child<RectTransform>(loading.transform, "CrossHair" + i)).ToArray();
        loading.m_lines = Enumerable.Range(0, 3).Select(i => Child<RectTransform>(loading.transform, "Line" + i)).ToArray();
        // The scene keeps the loading screen's object off until its visibility switches it on.
        loading.gameObject.SetActive(false);
        OptionsMenuTabManager options = menu._screenOptions;
        var panel = new OptionsMenuTabManager.OptionsMenuPanel { panel = Child<MenuScreenOptionsPanel>(options.transform, "Panel") };
        Set(options, "_panels", new List<OptionsMenuTabManager.OptionsMenuPanel> { panel });
        // The panel's language selector (the scene lists the languages and their name keys).
        panel.panel._possibleLanguages = new[] { TorvaBexLocalizedTextLord.ENGLISH, TorvaBexLocalizedTextLord.PORTUGUESE };
        panel.panel._possibleLanguagesKeys = new[] { "LANG_ENGLISH", "LANG_PORTUGUESE" };
        StringListSelectorPrefab language = Child<StringListSelectorPrefab>(panel.panel.transform, "Language");
        Set(language, "_selectableSpriteDisplay", Child<UISelectableSpriteDisplay>(language.transform, "Sprites"));
        Set(language, "_titleText", Localized(Child<TMPro.TextMeshProUGUI>(language.transform, "Title"), "Option_Language").GetComponent<TorvaBexLocalizedText>());
        Set(language, "_selectionText", Localized(Child<TMPro.TextMeshProUGUI>(language.transform, "Selection"), "LANG_ENGLISH").GetComponent<TorvaBexLocalizedText>());
        Set(language, "_localisationKey", "Option_Language");
        language.SetStrings(panel.panel._possibleLanguagesKeys.ToList(), true);
        language._onUpdateCurrentSelectedString = panel.panel.OnUpdateLanguageSelector;
        panel.panel._languageSelector = language;
        // The panel's music volume slider, and the scene's PlayerInput over the game's controls (UI map) that the tab manager reads.
        SliderUIPrefab music = Child<SliderUIPrefab>(panel.panel.transform, "MusicVolume");
        Set(music, "_titleText", Localized(Child<TMPro.TextMeshProUGUI>(music.transform, "Title"), "Option_MusicVolume").GetComponent<TorvaBexLocalizedText>());
        Set(music, "_localisationKey", "Option_MusicVolume");
        Set(music, "_selectableSpriteDisplay", Child<UISelectableSpriteDisplay>(music.transform, "Sprites"));
        music.OnSliderValueChanged = panel.panel.OnUpdateMusicVolumeSlider;
        panel.panel._musicVolumeSlider = music;
        BuildOptionsPanels(options, panel.panel);
        var playerInput = eventSystem.AddComponent<UnityEngine.InputSystem.PlayerInput>();
        playerInput.defaultActionMap = "UI";
        playerInput.actions = new NWControls().asset;
        BuildRebindScreen(menu, playerInput);

        Transform title = menu._screenTitle.transform;
        Localized(Child<TMPro.TextMeshProUGUI>(title, "Heading"), "MENU_MAIN").text = "MAIN MENU";
        foreach ((string label, UnityEngine.Events.UnityAction onClick) in new (string, UnityEngine.Events.UnityAction)[]
        {
            ("New Game", menu.OnPressButtonNewGame), ("Continue", menu.OnPressButtonStartGame),
            ("Level Rush", menu.OnPressButtonLevelRush), ("Options", menu.OnPressButtonOptions), ("Quit", menu.OnPressButtonQuit),
        })
        {
            UnityEngine.UI.Button button = Child<UnityEngine.UI.Button>(title, label);
            button.onClick.AddListener(onClick);
            Localized(Child<TMPro.TextMeshProUGUI>(button.transform, "Text"), "MENU_" + label.ToUpperInvariant().Replace(' ', '_')).text = label;
        }
    }

    /// <summary>The campaign screen's buttons as the scene holds them: one per campaign of the game data,
    /// its CampaignData wired and its name label set.</summary>
    static void BuildCampaignButtons(MenuScreenCampaigns screen, GameData gameData)
    {
        screen._campaignButtons = new List<MenuButtonCampaign>();
        foreach (CampaignData campaign in gameData.campaigns)
        {
            MenuButtonCampaign button = Child<MenuButtonCampaign>(screen.transform, campaign.campaignID);
            button._textCampaignName = Child<TMPro.TextMeshProUGUI>(button.transform, "Name");
            button.SetCampaignData(campaign);
            screen._campaignButtons.Add(button);
        }
    }

    /// <summary>A scene label localized by key: the TorvaBexLocalizedText beside its text.</summary>
    static TMPro.TextMeshProUGUI Localized(TMPro.TextMeshProUGUI text, string key)
    {
        TorvaBexLocalizedText label = text.gameObject.AddComponent<TorvaBexLocalizedText>();
        label.textMeshProUGUI = text;
        label.localizationKey = key;
        return text;
    }

    static T Child<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    public static Type FindType(string name) =>
        GameAssembly.GetType(name) ?? GameAssembly.GetTypes().FirstOrDefault(t => t.Name == name);
}

/// <summary>The scene's UI input module (the engine's standalone one): the event system processes it each frame.</summary>
public class HostInputModule : UnityEngine.EventSystems.BaseInputModule
{
}
