// Job "inventory and store", the shop location: the hub's shop (HUB_SHOP, its map location's button) shows the
// menu's store screen in the StoreSidequest state on its first visits, and the inventory once the shop's dialogue
// (A_Cohen) has been seen twice.
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreSidequestTests : EngineTest
{
    [Fact]
    public void TheShopLocationShowsTheStoreUntilItsDialogueIsSeenTwice()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        MainMenu menu = MainMenu.Instance();
        MapLocation shop = menu._screenMap._mapLocations.First(l => l._locationData.locationID == "HUB_SHOP");
        shop.OnPressedButton();
        EngineLoop.Frames(5);
        var store = (MenuScreenInventory)menu._screenStore;
        Assert.Equal(MainMenu.State.StoreSidequest, menu.GetCurrentState());
        Assert.True(store.gameObject.activeSelf);
        Assert.Equal("Store", store._titleText.text);
        Assert.Equal(new[] { "Medkit", "???", "???" }, store._itemButtons.Select(b => b._title));

        menu.ClearLocation();
        PlayerData.Instance()._dialogueTimesAccessed["A_Cohen"] = 2;
        shop.OnPressedButton();
        EngineLoop.Frames(5);
        Assert.Equal(MainMenu.State.Inventory, menu.GetLastMenuState()); // a pausing state: the pause screen replaces it
        Assert.False(store.gameObject.activeSelf);
    }
}
