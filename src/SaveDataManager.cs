/*
 * Saves the player's progress (the game's save file) when a mission ends.
 */
using UnityEngine;

public class SaveDataManager : MonoBehaviour
{
    public static SaveDataManager Instance;

    public void Awake()
    {
        Instance = this;
    }

    public void SaveProgress()
    {
        SaveManager.SaveGame();
    }
}
