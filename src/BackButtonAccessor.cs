/*
 * Holds the shared back button and switches its controller navigation between explicit neighbours
 * and Unity's automatic mode. Both methods copy the Navigation struct, edit the copy and assign it
 * back. Navigation is a value type, so edits to the copy alone never reach the button.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class BackButtonAccessor : Singleton<BackButtonAccessor>
{
    [SerializeField] public Button _backButton;

    public Button BackButton => _backButton;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetManualNavigation(Selectable upNavItem = null, Selectable downNavItem = null, Selectable leftNavItem = null, Selectable rightNavItem = null)
    {
        var navigation = _backButton.navigation;
        navigation.mode = Navigation.Mode.Explicit;
        // A null argument leaves that direction with no target.
        navigation.selectOnUp = upNavItem;
        navigation.selectOnDown = downNavItem;
        navigation.selectOnLeft = leftNavItem;
        navigation.selectOnRight = rightNavItem;
        _backButton.navigation = navigation;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReturnToAutomaticNavigation()
    {
        var navigation = _backButton.navigation;
        // Only the mode changes. Automatic mode ignores the stored explicit neighbours.
        navigation.mode = Navigation.Mode.Automatic;
        _backButton.navigation = navigation;
    }
}
