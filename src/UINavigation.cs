/*
 * Wires explicit UI navigation between selectables: SetupNavigationVertical links each to the
 * ones above and below it, in list order.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public static class UINavigation
{
    public static void SetupNavigationVertical<T>(List<T> selectables) where T : Selectable
    {
        for (int i = 0; i < selectables.Count; i++)
        {
            Navigation nav = selectables[i].navigation;
            nav.mode = Navigation.Mode.Explicit;
            nav.selectOnUp = i > 0 ? selectables[i - 1] : null;
            nav.selectOnDown = i < selectables.Count - 1 ? selectables[i + 1] : null;
            selectables[i].navigation = nav;
        }
    }
}
