/*
 * Menu-side controller reached by the game controller and the screens: it turns every menu
 * screen's input on or off at once, says when the menus have loaded, and forwards an inventory
 * pick (by slot index) to the inventory screen, showing a picked card on the menu's inspector panel.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    // Safe-area UI placement: the horizontal screen position the menus are laid out at.
    public class SASUIController
    {
        public float screenX;
    }

    public static MenuController Instance;
    public SASUIController _sasUIController = new SASUIController();
    public bool LoadComplete;
    public bool _screensEnabled = true;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        LoadComplete = true;
    }

    public void ToggleScreensEnabled()
    {
        _screensEnabled = !_screensEnabled;
        foreach (MenuScreen screen in FindObjectsOfType<MenuScreen>())
        {
            if (screen._canvasGroup != null)
            {
                screen._canvasGroup.interactable = _screensEnabled;
                screen._canvasGroup.blocksRaycasts = _screensEnabled;
            }
        }
    }

    public void MenuInventoryPickCard(int slotIndex)
    {
        PickInventorySlot(slotIndex);
    }

    public void MenuInventoryPickSidequest(int slotIndex)
    {
        PickInventorySlot(slotIndex);
    }

    // The button in that slot of the shown inventory screen's list is clicked; a card's is shown on the menu's
    // inspector panel.
    void PickInventorySlot(int slotIndex)
    {
        MenuScreenInventory inventory = FindObjectOfType<MenuScreenInventory>();
        if (inventory == null || slotIndex < 0 || slotIndex >= inventory._menuButtonHolderParent.childCount)
            return;
        MenuButtonInventoryItem item = inventory._menuButtonHolderParent.GetChild(slotIndex).GetComponent<MenuButtonInventoryItem>();
        inventory.OnClickButton(item);
        MenuPanelInventoryItem inspector = MainMenu.Instance()._screenInspector;
        if (item.GetCardData() != null && inspector != null)
        {
            inspector.SetVisible(true, false);
            inspector.SetCard(item.GetCardData());
        }
    }
}
