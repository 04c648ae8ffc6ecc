using UnityEngine;

[CreateAssetMenu(fileName = "itemdata.asset", menuName = "Alice/Item Data")]
public class ItemData : ScriptableObject {
    public string id;
    public string itemName;
    [TextArea]
    public string itemDescription;
    public Sprite itemSprite;

    // The item under the names the menus use, and what it is, costs, gives and solves.
    public string _name => itemName;
    public string GetName() => itemName;
    public string _description => itemDescription;
    public Sprite _sprite => itemSprite;
    public Sprite _icon;
    public int _insightBallID;
    public ItemType _type;
    public int _cost;
    public string _reward = "";
    public bool _sidequestSolution;
    public SidequestGroup _sidequestSolutionGroup;
    public PlayerCardData[] itemCards = new PlayerCardData[0];
    public int itemSet;
    public bool showInStore = true;

    // The last item got (its ID), which a dialogue shows as {current}.
    public static string lastItemGotName;
    public static ItemData lastItemGot => ByName(lastItemGotName);

    public static ItemData ByName(string id)
    {
        if (string.IsNullOrEmpty(id)) return null;
        foreach (ItemData i in Resources.FindObjectsOfTypeAll<ItemData>()) if (i.id == id) return i;
        return null;
    }

    // The item's state in the save: one hub variable of flag bits.
    const int UNLOCKED = 1, SOLVED = 2, PURCHASED = 4, EQUIPPED = 8, OWNED = 16;

    bool HasFlag(int flag) => GameDataManager.hubVariables != null && GameDataManager.hubVariables.TryGetValue("ITEM_" + id, out int bits) && (bits & flag) != 0;

    public bool GetUnlocked() => HasFlag(UNLOCKED);
    public bool GetSolved() => HasFlag(SOLVED);
    public bool GetPurchased() => HasFlag(PURCHASED);
    public bool IsItemEquipped() => HasFlag(EQUIPPED);
    public bool IsPlayerOwned() => HasFlag(OWNED);
    public bool ShouldShowInStore() => showInStore && !GetPurchased();

    // Buying sets the purchased and owned bits; equipping sets or clears the equipped bit.
    public void SetPurchased() => SetFlag(PURCHASED | OWNED, true);
    public void SetEquipped(bool equipped) => SetFlag(EQUIPPED, equipped);

    void SetFlag(int flag, bool on)
    {
        GameDataManager.hubVariables ??= new System.Collections.Generic.Dictionary<string, int>();
        GameDataManager.hubVariables.TryGetValue("ITEM_" + id, out int bits);
        GameDataManager.hubVariables["ITEM_" + id] = on ? bits | flag : bits & ~flag;
    }
}
