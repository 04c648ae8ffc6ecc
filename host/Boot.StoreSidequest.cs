// The hub's shop location on the map (HUB_SHOP, src/Resources/Locations/HUB_SHOP.json): the map lists its
// MapLocation beside the hub map's, whose button enters the location (MainMenu.EnterLocation), and the shop's
// first visits show the menu's store screen in the StoreSidequest state.
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static void BuildShopLocation(MainMenu menu)
    {
        MapLocation shop = new GameObject("MapLocation_HUB_SHOP").AddComponent<MapLocation>();
        shop._locationData = Resources.Load<LocationData>("Locations/HUB_SHOP");
        menu._screenMap._mapLocations = menu._screenMap._mapLocations.Append(shop).ToArray();
    }
}
