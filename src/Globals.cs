/*
 * Global access to the game's data: data assets by name (from Resources), levels by number, the
 * player's data, the data controller that queues scene loads and saves, the main camera, whether
 * a UI controller holds the input exclusively, and localized fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Globals : MonoBehaviour
{
    public static Globals Instance;
    public List<LevelData> _levels = new List<LevelData>();
    public bool HasExclusiveUIController;
    DataController _dataController;

    public void Awake()
    {
        Instance = this;
    }

    public static PlayerData GetPlayerData() => PlayerData.Instance();

    public static Object GetData(string name) => Resources.Load(name);

    // The level with that number (levelIntegerID); the flag also allows levels not in the list to load by number from Resources/Levels.
    public static LevelData GetLevelData(int levelNumber, bool loadIfMissing)
    {
        LevelData level = Instance != null ? Instance._levels.Find(l => l != null && l.levelIntegerID == levelNumber) : null;
        if (level == null && loadIfMissing)
            level = Resources.Load<LevelData>("Levels/Level" + levelNumber);
        return level;
    }

    public PlayerData Player => PlayerData.Instance();

    public Camera MainCamera => Camera.main;

    public DataController GetDataController()
    {
        if (_dataController == null)
            _dataController = GetComponent<DataController>() ?? gameObject.AddComponent<DataController>();
        return _dataController;
    }

    // The localized text of a field of a string table entry (key.field; the key alone when the field has no entry).
    public string AttemptToGetField(string key, string field)
    {
        string text = TorvaBexLocalizedTextLord.i.GetString(key + "." + field);
        return text == key + "." + field ? TorvaBexLocalizedTextLord.i.GetString(key) : text;
    }
}
