using System;

[Serializable]
public class LoreUnlockInfo {
    public string LORE_ID;              // ID for this lore data
    public string LORE_ACTION_ID;       // ID to "unlock" this lore (open this lore)
    public int requiredLoreMoney;
}
