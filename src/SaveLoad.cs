/*
 * Saves the checkpoint of the level in progress into the player's data (null clears it).
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
    static SaveLoad s_instance;

    public static SaveLoad Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<SaveLoad>();
        return s_instance;
    }

    public void SaveCheckpointData(object checkpoint)
    {
        if (PlayerData.Instance() != null)
            PlayerData.Instance().SetLevelCheckpointData(checkpoint);
    }
}
