// Job "inventory and store": the inventory screen (MainMenu.OnPressButtonInventory) lists the player's unlocked cards
// and items from the default save; buying an item spends the save's money and makes it the player's, equipping sets
// it; the location's buy button opens the store, where what costs more than the player has shows its money in red and can't be bought.
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : EngineTest
{
    readonly MainMenu menu;

    public InventoryTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        menu = MainMenu.Instance();
    }

    static ItemData Item(string id) => DataManager.instance._itemData.First(i => i.id == id);

    // A click on the item's button, as the player makes it.
    static void Select(MenuScreenInventory screen, string title) =>
        screen._itemButtons.First(b => b._title == title)._button.onClick.Invoke();

    [Fact]
    public void TheInventoryListsTheOwnedThingsAndBuysAndEquipsAnItem()
    {
        menu.OnPressButtonInventory();
        EngineLoop.Frames(5);
        var screen = (MenuScreenInventory)menu._screenInventory;
        Assert.Equal(new[] { "Pistol", "Boots", "Medkit", "???", "???" }, screen._itemButtons.Select(b => b._title));
        Assert.Equal("Inventory", screen._titleText.text);
        Assert.Equal("20", screen._moneyText.text);

        Select(screen, "Medkit");
        Assert.False(screen._equipButton.activeSelf); // not the player's yet
        screen.OnPressBuyButton();
        Assert.Equal(10, GameDataManager.saveData._money);
        Assert.True(Item("Medkit").GetPurchased() && Item("Medkit").IsPlayerOwned());
        Select(screen, "Medkit");
        Assert.Equal("Equip", screen._equipText.text);
        screen.OnPressButtonEquip();
        Assert.True(Item("Medkit").IsItemEquipped());
        Assert.Equal("Unequip", screen._equipText.text);
    }

    // Opened from the pause screen (as in a level), a card's button carries the card's name; pressing a button picks
    // the one in its slot, and a card's shows on the menu's inspector panel (name, text, stats).
    [Fact]
    public void PressingACardsButtonShowsTheCardOnTheInspector()
    {
        menu._isGamePaused = true;
        menu.OnPressButtonInventory();
        EngineLoop.Frames(5);
        var screen = (MenuScreenInventory)menu._screenInventory;
        Assert.Equal(MainMenu.State.Inventory, menu.GetCurrentState());
        MenuButtonInventoryItem pistol = screen._itemButtons.First(b => b._title == "Pistol");
        Assert.Equal("Pistol", pistol._cardNameText.text);
        pistol.OnPressButton();
        Assert.Same(pistol, screen._currentButton);
        Assert.True(menu._screenInspector.gameObject.activeSelf);
        Assert.Equal(new[] { "Pistol", "A plain sidearm.", "10" }, new[] { menu._screenInspector._cardNameText.text,
            menu._screenInspector._cardDescriptionText.text, menu._screenInspector._statsTextDamage.text });
        MenuButtonInventoryItem medkit = screen._itemButtons.First(b => b._title == "Medkit");
        medkit.OnPressButton();
        Assert.Same(medkit, screen._currentButton);
    }

    // The location's buy button opens the store (the start's store screen: the inventory screen in Store mode); it
    // lists what isn't bought yet and buys what the money affords; the inventory lists the bought item.
    [Fact]
    public void TheLocationsBuyButtonOpensTheStoreWhichBuysAnItem()
    {
        menu._screenLocation.OnPressBuyWeapons();
        EngineLoop.Frames(5);
        var store = (MenuScreenInventory)menu._screenStore;
        Assert.Equal(MainMenu.State.Store, menu.GetCurrentState());
        Assert.True(store.gameObject.activeSelf);
        Assert.Equal("Store", store._titleText.text);
        Assert.Equal(new[] { "Medkit", "???", "???" }, store._itemButtons.Select(b => b._title));
        Select(store, "Medkit");
        Assert.Equal(Color.white, store._moneyText.color);
        store.OnPressBuyButton();
        EngineLoop.Frames(1);
        Assert.Equal(10, GameDataManager.saveData._money);
        Assert.Equal(new[] { "???", "???" }, store._itemButtons.Select(b => b._title));
        Assert.Equal("Medkit", ((MenuScreenInventory)menu._screenInventory)._itemButtons.Last(b => b._title != "???")._title);
    }

    // The store: an item dearer than the money shows red and isn't bought; a demo hides the buy button; a store
    // level is owned only when the store says so (it doesn't).
    [Fact]
    public void TheStoreShowsWhatCantBeAffordedAndKeepsItsPurchaseChecks()
    {
        menu._screenLocation.OnPressBuyWeapons();
        var store = (MenuScreenInventory)menu._screenStore;
        GameDataManager.saveData._money = 5;
        Select(store, "Medkit");
        Assert.Equal(Color.red, store._moneyText.color);
        store.OnPressBuyButton();
        Assert.Equal(5, GameDataManager.saveData._money);
        Assert.False(Item("Medkit").GetPurchased());

        DataManager.instance._currentDemoState = DemoState.Demo;
        Select(store, "Medkit");
        Assert.False(store._buyButton.activeSelf);
        Assert.False(OwnershipData.ContextLevel("Levels/Bonus").EvaluateBool().value);
    }
}
