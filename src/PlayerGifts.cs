/*
 * The gifts the player collects from chests, counted by the chest's unique ID, with reports of them.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PlayerGifts
{
    public static Dictionary<string, int> collected = new Dictionary<string, int>();

    public static void CollectGift(string chestID, int count)
    {
        collected.TryGetValue(chestID, out int n);
        collected[chestID] = n + count;
    }

    // Collects one gift from every chest actor in the world.
    public static void CollectAllGifts()
    {
        foreach (ChestPickupActor chest in Object.FindObjectsOfType<ChestPickupActor>())
        {
            chest.gridPosition.AssignUniqueId(chest);
            CollectGift(chest.gridPosition.uniqueHashID, 1);
        }
    }

    public static void GenerateReport()
    {
        foreach (var pair in collected) DebugService.Log(DebugLogChannel.Cheats, pair.Key + ": " + pair.Value);
    }

    public static void GenerateReportActor(string actorID)
    {
        collected.TryGetValue(actorID, out int n);
        DebugService.Log(DebugLogChannel.Cheats, actorID + ": " + n);
    }
}
