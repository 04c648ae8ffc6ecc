/*
 * Reads the game's data tables: a JSON file shipped under Resources, by name.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace PublicData
{
    public static class DataUtil
    {
        public static JObject ReadJson(string name)
        {
            TextAsset asset = Resources.Load<TextAsset>(name);
            return asset == null ? new JObject() : JObject.Parse(asset.text);
        }
    }
}
