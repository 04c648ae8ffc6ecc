/*
 * The memories menu of the mission: its memories unlock in the order of the lore unlocks
 * (GameData.loreUnlockInfo); the top of the stack is the next one to unlock.
 */
using System.Linq;
using UnityEngine;

public class MissionLocationMenuData
{
    public const string MEMORY_PLAY_SFX = "MEMORY_PLAY";

    // The memory unlocked last, to play.
    public HubAction PlayTopItemInMemoriesUnlockStack() => FindAction(Singleton<GameData>.Instance.GetActionIDForLoreUnlock(GameDataManager.saveData.currLoreUnlockIndex - 1));

    // Unlocks the next memory and hands back its action.
    public HubAction UnlockTopItemInMemoriesUnlockStack()
    {
        string actionID = Singleton<GameData>.Instance.GetActionIDForLoreUnlock(GameDataManager.saveData.currLoreUnlockIndex);
        GameDataManager.saveData.currLoreUnlockIndex++;
        return FindAction(actionID);
    }

    static HubAction FindAction(string actionID) => Resources.FindObjectsOfTypeAll<LocationData>()
        .SelectMany(l => l.GetActions().Concat(l.GetUniversalActions()))
        .FirstOrDefault(a => a != null && a.ID == actionID);
}
