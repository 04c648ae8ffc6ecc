/*
 * What the player holds: money, lore money, medals per level and whether the card kill buff
 * can be used.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public static PlayerInventory Instance;

    public int money;
    public int lore;
    public bool cardKillBuffAvailable;
    public Dictionary<string, int> levelMedals = new Dictionary<string, int>();

    private void Awake()
    {
        Instance = this;
    }

    public int ReturnTotalMedals()
    {
        int total = 0;
        foreach (int medals in levelMedals.Values)
            total += medals;
        return total;
    }
}
