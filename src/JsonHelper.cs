/*
 * Reads single values and arrays of plain values out of a data table read by DataUtil.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace PublicData
{
    public static class JsonHelper
    {
        public static T GetValue<T>(JObject json, string key)
        {
            JToken token = json[key];
            return token == null ? default(T) : token.ToObject<T>();
        }

        public static List<T> GetPrimitiveArray<T>(JObject json, string key)
        {
            JToken token = json[key];
            return token == null ? new List<T>() : token.ToObject<List<T>>();
        }
    }
}
