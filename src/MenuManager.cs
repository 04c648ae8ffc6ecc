/*
 * Moves between the front end's screens (home, level select, modifiers, select): ChangeScreen
 * hides the current screen and shows the wanted one, remembering the way back when asked;
 * EscapeHierarchy goes back one screen (where it holds no screen to go back to, the menu's back button goes back);
 * the inventory screens are set up once the save is loaded and ReloadInventory rebuilds the inventory screens'
 * items (the inventory's and the store's).
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public enum Screens
    {
        Home,
        Level,
        Modifiers,
        Select,
    }

    public static MenuManager instance;
    // One screen per Screens value, in the enum's order.
    public MenuScreen[] _screens = new MenuScreen[0];
    public Screens _currentScreen = Screens.Home;
    public Stack<Screens> _history = new Stack<Screens>();

    public void Awake()
    {
        instance = this;
    }

    MenuScreen Get(Screens screen) => (int)screen < _screens.Length ? _screens[(int)screen] : null;

    public void ChangeScreen(Screens screen, bool animate, bool rememberBack)
    {
        if (rememberBack)
            _history.Push(_currentScreen);
        MenuScreen current = Get(_currentScreen);
        if (current != null && screen != _currentScreen)
            current.OnSetInvisible(animate);
        _currentScreen = screen;
        MenuScreen next = Get(screen);
        if (next != null)
        {
            next.SetVisible(true, animate);
            next.OnSetVisible(animate);
        }
    }

    public void EscapeHierarchy()
    {
        if (_history.Count > 0 && Get(_history.Peek()) != null)
            ChangeScreen(_history.Pop(), true, false);
        else
            MainMenu.Instance().OnPressBackButton();
    }

    // The inventory screens are set up once the game has loaded the save (MenuScreenInventory.Setup).
    public System.Collections.IEnumerator Start()
    {
        yield return new WaitUntil(() => Game.Instance.Initialized);
        foreach (MenuScreenInventory inventory in FindObjectsOfType<MenuScreenInventory>(true))
            inventory.Setup();
    }

    public void ReloadInventory()
    {
        foreach (MenuScreenInventory inventory in FindObjectsOfType<MenuScreenInventory>(true))
        {
            inventory.ResetButtons();
            inventory.Setup();
        }
    }
}
