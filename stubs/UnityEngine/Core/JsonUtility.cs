// Stand-in for UnityEngine.JsonUtility (engine): Newtonsoft with the engine's field contract (public and [SerializeField] fields).
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, SerialRules.UtilitySettings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = JsonConvert.DeserializeObject(json, type, SerialRules.UtilitySettings);
            SerialRules.AfterDeserialize(obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // A null object to overwrite is silently ignored in this stub, unlike the engine,
            // which throws ArgumentNullException.
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, SerialRules.UtilitySettings);
            SerialRules.AfterDeserialize(objectToOverwrite);
        }
    }
}
