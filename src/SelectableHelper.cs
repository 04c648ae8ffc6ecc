/*
 * Links a row of selectables for left/right navigation, in their order.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Links each button left/right to its list neighbours, and the ends get null on their outer side.
/// </summary>
public static class SelectableHelper
{
    public static void UpdateHorizontalSelectableNavigation(List<Button> selectables)
    {
        for (int i = 0; i < selectables.Count; i++)
        {
            Navigation navigation = selectables[i].navigation;
            navigation.mode = Navigation.Mode.Explicit;
            navigation.selectOnLeft = i > 0 ? selectables[i - 1] : null;
            navigation.selectOnRight = i < selectables.Count - 1 ? selectables[i + 1] : null;
            // Navigation is a struct, so the edited copy must be assigned back or nothing changes.
            selectables[i].navigation = navigation;
        }
    }
}
