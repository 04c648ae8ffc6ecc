// The player's part of each level scene (Level1..Level3), added to what BuildLevelScene puts there: a floor
// under the player start, the level's StartingDeck (the shipped pistol and shotgun cards), the player
// (Player, MechController with its FirstPersonDrifter, CharacterController, Rigidbody, PlayerCamera and muzzle flash),
// a damageable target ahead, and the HUD (PlayerUI with its card HUD, boss bar, hand and deck positions and the
// UI card prefab; MainUI, Manager_Cards and the shared managers the HUD reads).
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    const string UICardPrefabPath = "UI/UICard";

    static void BuildPlayer(Game game)
    {
        if (game == null || game._gameData == null) return;
        // A boss level's scene is Boot.Boss.cs's.
        foreach (LevelData level in GameData.AllLevels().Where(l => l.levelScene != null && !l.isBossFight))
            SceneManager.RegisterSceneBuilder(level.levelScene.SceneName, () => { BuildLevelScene(level); BuildPlayerInLevel(); });
    }

    public static MechController BuildPlayerInLevel()
    {
        Vector3 start = GameObject.Find("PlayerStart") != null ? GameObject.Find("PlayerStart").transform.position : Vector3.zero;
        BoxCollider floor = new GameObject("Floor").AddComponent<BoxCollider>();
        floor.size = new Vector3(100f, 1f, 100f);
        floor.transform.position = start + new Vector3(0f, -0.5f, 0f);

        PlayerCardData pistol = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL");
        StartingDeck starting = new GameObject("StartingDeck").AddComponent<StartingDeck>();
        starting.cardDatasToGive = new[] { pistol, pistol, Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN"), pistol };
        starting.defaultCardData = pistol;
        new GameObject("SfxPool").AddComponent<SfxPoolManager>();
        new GameObject("CombatNotifications").AddComponent<CombatNotifications>();
        if (Object.FindObjectOfType<GameplayController>() == null) new GameObject("GameplayController").AddComponent<GameplayController>();

        GameObject player = new GameObject("Player");
        player.transform.position = start + Vector3.up;
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.AddComponent<Player>();
        // Tracked in the enemies' knit space; the level's PlayerInput hands an enemy's hit to its player character.
        player.AddComponent<KnitSpaceTrackedObject>();
        player.AddComponent<CapsuleCollider>();
        new GameObject("PlayerInput").AddComponent<PlayerInput>().player = player.AddComponent<PlayerCharacter>();
        MechController mech = player.AddComponent<MechController>();
        mech.drifter = player.AddComponent<FirstPersonDrifter>();
        mech.drifter.controller = player.AddComponent<CharacterController>();
        mech.drifter.rb = player.AddComponent<Rigidbody>();
        mech.playerCamera = Child<PlayerCamera>(player.transform, "PlayerCamera");
        mech.muzzleFlashController = player.AddComponent<MuzzleFlashController>();
        mech.weaponLayerMask = mech._stompLayerMask = ~(1 << KillLayer); // all but the enemies' shots in flight
        mech.forcefieldLayerMask = 69; // the player prefab's value: the Forcefield layer looked up on the first shot
        mech.maxHumanHealth = mech.currentHumanHealth = 3;

        GameObject target = new GameObject("Target");
        target.transform.position = start + new Vector3(0f, 1f, 10f);
        target.AddComponent<BoxCollider>();
        target.AddComponent<BaseDamageable>().maxHealth = 100;

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<Database_Colors>();
        managers.AddComponent<Manager_DifficultyScaling>();
        managers.AddComponent<Manager_Audio>();
        managers.AddComponent<Manager_Player>();
        managers.AddComponent<Manager_Cards>();
        managers.AddComponent<MainUI>();
        new GameObject("PlayerOverlayUI").AddComponent<PlayerOverlayUI>();
        PlayerUI ui = new GameObject("PlayerUI").AddComponent<PlayerUI>();
        ui.bossUI = Child<BossUI>(ui.transform, "BossUI");
        ui.cardHUDUI = Child<PlayerUICardHUD>(ui.transform, "CardHUD");
        BuildCardHand(ui);
        return mech;
    }

    /// <summary>The HUD's hand: the UI card prefab, three hand positions, the deck and discard positions.</summary>
    public static void BuildCardHand(PlayerUI ui)
    {
        Resources.RegisterPrefab(UICardPrefabPath, BuildUICardPrefab);
        ui.uiCardPrefab = Resources.Load<GameObject>(UICardPrefabPath);
        ui.uiCardHandPositions = Enumerable.Range(0, 3).Select(i => Child<Transform>(ui.transform, "HandPosition" + i)).ToArray();
        for (int i = 0; i < 3; i++) ui.uiCardHandPositions[i].localPosition = new Vector3(i * 2f, 0f, 0f);
        ui.uiCardDeckPosition = Child<Transform>(ui.transform, "DeckPosition");
        ui.uiCardDeckPosition.localPosition = new Vector3(-4f, 0f, 0f);
        ui.uiCardDiscardPosition = Child<Transform>(ui.transform, "DiscardPosition");
        ui.uiCardDiscardPosition.localPosition = new Vector3(10f, 0f, 0f);
        ui.uiCardDeckElementHeight = 0.1f;
    }

    /// <summary>The UI card prefab: UICard over its card aesthetics (ammo and ability texts) and baked graphic.</summary>
    static GameObject BuildUICardPrefab()
    {
        UICard card = new GameObject("UICard").AddComponent<UICard>();
        UICardAesthetics aesthetics = Child<UICardAesthetics>(card.transform, "Aesthetics");
        aesthetics.cardBakedGraphic = Child<UICardBakedGraphic>(aesthetics.transform, "BakedGraphic");
        Child<Transform>(aesthetics.transform, "CardAesthetics");
        aesthetics.textDiscardAbility_Localized = Child<TorvaBexLocalizedText>(aesthetics.transform, "DiscardAbilityLocalized");
        card.UICards = new[] { aesthetics };
        return card.gameObject;
    }
}
