/*
 * Loads an asset on request from the resources, looking under the given folder first and then
 * at the bare path; the variant, when given, is appended to the name.
 */
using UnityEngine;

public static class CatalogSwitchboard
{
    public static T DynamicRequest<T>(string assetName, string folder, string variant) where T : Object
    {
        string name = string.IsNullOrEmpty(variant) ? assetName : assetName + "_" + variant;
        T asset = Resources.Load<T>(folder + "/" + name);
        return asset != null ? asset : Resources.Load<T>(name);
    }
}
