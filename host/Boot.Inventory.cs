// The inventory screen as the menu scene holds it (MainMenu._screenInventory, in Inventory mode): the item button
// template and the list it fills, the money and title labels, the buy and equip buttons and the menu's player; and
// the scene's data manager (the game data's cards, the campaign characters and their items), game manager and
// menu manager that the screen reads and calls.
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static void BuildInventory(MainMenu menu)
    {
        GameData gameData = Resources.Load<GameData>("GameData/GameData");
        DataManager data = new GameObject("DataManager").AddComponent<DataManager>();
        data._playerCards = gameData.cards.ToList();
        data._characterData = gameData.campaigns[0].characters.ToList();
        data._itemData = data._characterData.Where(c => c._item != null).Select(c => c._item).ToList();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("MenuManager").AddComponent<MenuManager>();
        menu._screenInventory = InventoryScreen(menu.transform, "screenInventory", MenuScreenInventory.Mode.Inventory);
        // The store screen (the location's buy button shows it): the inventory screen in Store mode, with MenuScreenStore,
        // which reports the purchase history as it starts.
        menu._screenStore = InventoryScreen(menu.transform, "screenStore", MenuScreenInventory.Mode.Store);
        menu._screenStore.gameObject.AddComponent<MenuScreenStore>();
    }

    public static MenuScreenInventory InventoryScreen(Transform parent, string name, MenuScreenInventory.Mode mode)
    {
        MenuScreenInventory screen = Child<MenuScreenInventory>(parent, name);
        screen._currentMode = mode;
        screen._menuButtonHolderParent = Child<RectTransform>(screen.transform, "Items");
        MenuButtonInventoryItem template = Child<MenuButtonInventoryItem>(screen.transform, "ItemTemplate");
        template._button = template.gameObject.AddComponent<UnityEngine.UI.Button>();
        template._lockedStatusImage = null; // the template shows no lock
        template.gameObject.SetActive(false);
        screen._itemButtonTemplate = template;
        screen._buyButton = Child<UnityEngine.UI.Button>(screen.transform, "Buy").gameObject;
        Child<TMPro.TextMeshProUGUI>(screen._buyButton.transform, "Text").text = "Buy";
        screen._equipButton = Child<UnityEngine.UI.Button>(screen.transform, "Equip").gameObject;
        screen._equipText = Child<TMPro.TextMeshProUGUI>(screen._equipButton.transform, "Text");
        screen._player = Child<MenuPlayer>(screen.transform, "Player");
        // The scene keeps the screen off until the menu shows it.
        screen.gameObject.SetActive(false);
        return screen;
    }
}
