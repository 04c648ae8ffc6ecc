// The menu scene's screens that the back button and the campaign's choices lead to, with the parts
// the scene holds under them: the location screen's two action-button templates (big and small),
// which its Start hides until it copies them for a location's actions.
using UnityEngine;

public static partial class Boot
{
    static void BuildMenuPaths(MainMenu menu)
    {
        Wire(menu._screenLocation, 1);
    }
}
