/*
 * The scene's game manager: the one live instance (Instance), the game and play states, the camera
 * and UI roots other scripts position against, the player's save slot and the level stats it loads,
 * and the player's owned and equipped items (bought with the save's money, kept in its item bits).
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum GameState { Title, Gameplay }
    public enum PlayState { PLAYING, PAUSED }

    public static GameManager _instance;
    public static GameManager Instance { get { if (_instance == null) _instance = FindObjectOfType<GameManager>(); return _instance; } }

    public static PlayState s_PlayState = PlayState.PLAYING;
    /// <summary>When set, lights restore their saved rotation instead of adopting the current one.</summary>
    public static bool s_ResetRotation;
    public static bool heavenMode;
    /// <summary>A sine of the game clock, for scripts that wobble in step.</summary>
    public static float SineTime => Mathf.Sin(Time.time);

    public GameState max_gameState = GameState.Title;
    public Transform p_CameraTransform;
    public GameObject p_GameUIRoot;
    public Player player;
    public LayerMask interactableLayers;
    public Sprite[] MedalSprites;
    public List<string> playerFriendsList = new List<string>();

    public bool hasLoaded;
    public PlayerSaveData curPlayerSave;
    public SaveLevelStats.WorldData curWorldData = new SaveLevelStats.WorldData();
    public LevelData cachedLevelData;

    public List<ItemData> ownedItems = new List<ItemData>();
    public List<ItemData> equippedItems = new List<ItemData>();
    public List<PlayerCardData> equippedCards = new List<PlayerCardData>();

    public void Awake()
    {
        _instance = this;
        if (p_CameraTransform == null && Camera.main != null) p_CameraTransform = Camera.main.transform;
    }

    /// <summary>Starts a fresh save slot.</summary>
    public void NewGameAction()
    {
        curPlayerSave = new PlayerSaveData();
        GameDataManager.saveData = curPlayerSave;
        curWorldData = new SaveLevelStats.WorldData();
    }

    /// <summary>Keeps the level to play until its stats are saved.</summary>
    public void CommitCachedLevelData(LevelData level)
    {
        cachedLevelData = level;
        curWorldData.Get(level, true);
    }

    public void LoadSavedLevel(SaveLevelStats stats)
    {
        cachedLevelData = stats.level;
        hasLoaded = true;
    }

    /// <summary>Buys the item with the player's money (the save's): nothing happens when it costs more than they have.
    /// The item is then purchased and owned, and the game saved.</summary>
    public void BuyItem(ItemData item)
    {
        if (GameDataManager.saveData._money < item._cost) return;
        GameDataManager.saveData._money -= item._cost;
        item.SetPurchased();
        if (!ownedItems.Contains(item)) ownedItems.Add(item);
        GameDataManager.SaveGame();
    }
    public void PlayerEquip(ItemData item) { if (!equippedItems.Contains(item)) equippedItems.Add(item); item.SetEquipped(true); }
    public void PlayerUnEquip(ItemData item) { equippedItems.Remove(item); item.SetEquipped(false); }
    public void CharacterUnEquip(ItemData item) { equippedItems.Remove(item); item.SetEquipped(false); }
    public void PlayerEquipCard(PlayerCardData card) { if (!equippedCards.Contains(card)) equippedCards.Add(card); }

    /// <summary>The name of the first owned item, newest first, other than exclude; "" when none.</summary>
    public string GetFirstItemOwned(ItemData exclude)
    {
        for (int i = ownedItems.Count - 1; i >= 0; i--)
            if (ownedItems[i] != exclude) return ownedItems[i].name;
        return "";
    }
}
