// Stand-in for UnityEngine.PlayerPrefs (engine): int/float/string values kept in playerprefs.json under
// Application.persistentDataPath; loaded lazily (again when that folder changes) and written on every change and on Save().
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store s_Store;
        private static string s_File;

        private static Store Data
        {
            get
            {
                // The values live in a JSON file under persistentDataPath, whereas Unity stores
                // them per platform elsewhere, such as the registry on Windows.
                var file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (s_Store != null && file == s_File) return s_Store;
                s_File = file;
                s_Store = null;
                try { if (File.Exists(file)) s_Store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)); }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
                s_Store ??= new Store();
                return s_Store;
            }
        }

        internal static void ResetCache() { s_Store = null; s_File = null; }

        private static void Remove(Store d, string key) { d.ints.Remove(key); d.floats.Remove(key); d.strings.Remove(key); }

        /// <summary>
        /// Each setter here rewrites the whole file at once, while Unity keeps changes in memory
        /// until Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { var d = Data; Remove(d, key); d.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { var d = Data; Remove(d, key); d.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { var d = Data; Remove(d, key); d.strings[key] = value ?? ""; Save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) { var d = Data; return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(Data, key); Save(); }
        public static void DeleteAll() { var d = Data; d.ints.Clear(); d.floats.Clear(); d.strings.Clear(); Save(); }

        public static void Save()
        {
            var d = Data;
            try { File.WriteAllText(s_File, JsonConvert.SerializeObject(d, Formatting.Indented)); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
        }
    }
}
