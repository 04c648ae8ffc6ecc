/*
 * Scene singleton with the cards a level starts the player with, the default card for empty
 * slots, and the sidearms the player can choose; the chosen sidearm is kept in the save data.
 */
using UnityEngine;

public class StartingDeck : MonoBehaviour
{
    public static StartingDeck i;

    public PlayerCardData[] cardDatasToGive;
    public PlayerCardData defaultCardData;
    public PlayerCardData[] sidearmDatas;

    public void Awake()
    {
        i = this;
    }

    public PlayerCardData GetSidearmData(string sidearmID)
    {
        for (int j = 0; j < sidearmDatas.Length; j++)
        {
            if (sidearmDatas[j] != null && sidearmDatas[j].cardID == sidearmID)
                return sidearmDatas[j];
        }
        return defaultCardData;
    }

    public void UpdateSidearm(string sidearmID, bool saveGame)
    {
        if (GameDataManager.saveData == null)
            return;
        GameDataManager.saveData.currentSidearm = sidearmID;
        if (saveGame)
            GameDataManager.SaveGame();
    }
}
