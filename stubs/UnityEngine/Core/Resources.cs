// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (engine): assets read from the "Resources" folder beside the
// running assembly. TextAsset: the file of that path (any extension). ScriptableObject types: the JSON file of that path read
// into a new instance (public and [SerializeField] fields; nested assets inline, or a string naming another Resources path).
// GameObject (prefab): only what host/tests registered with Resources.RegisterPrefab(path, build); the builder's objects are
// kept out of the scenes (they get no messages) and Instantiate copies them. Any other asset type: a blank one named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;
        private string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = Encoding.UTF8.GetBytes(m_Text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text => m_Text ??= DecodeText(m_Bytes);
        public byte[] bytes => m_Bytes;
        public long dataSize => m_Bytes.LongLength;
        public override string ToString() => text;

        private static string DecodeText(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            return Encoding.UTF8.GetString(b);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        /// <summary>The folder assets are read from (AppContext.BaseDirectory/Resources).</summary>
        public static string RootFolder => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Host/tests: registers the builder of the prefab at that Resources path. It runs once, on first load; the objects
        /// it creates are kept in a hidden prefab store (inactive to the loop) and Resources.Load returns the same root each time.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            path = Norm(path);
            s_PrefabBuilders[path] = build;
            s_Prefabs.Remove(path);
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
            s_Prefabs.Clear();
        }

        private static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        private static string FindFile(string path)
        {
            path = Norm(path);
            var full = Path.Combine(RootFolder, path);
            var dir = Path.GetDirectoryName(full);
            var name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string best = null;
            foreach (var f in Directory.GetFiles(dir))
            {
                var fn = Path.GetFileName(f);
                if (fn.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(Path.GetFileNameWithoutExtension(fn), name, StringComparison.OrdinalIgnoreCase) || string.Equals(fn, name, StringComparison.OrdinalIgnoreCase))
                {
                    if (best == null || fn.EndsWith(".json", StringComparison.OrdinalIgnoreCase)) best = f;
                }
            }
            return best;
        }

        private static GameObject LoadPrefab(string path)
        {
            path = Norm(path);
            if (s_Prefabs.TryGetValue(path, out var go) && go) return go;
            if (!s_PrefabBuilders.TryGetValue(path, out var build)) return null;
            var prev = SceneManagement.Scenes.s_Building;
            SceneManagement.Scenes.s_Building = SceneManagement.Scenes.PrefabStore;
            try { go = build(); }
            catch (Exception e) { Debug.LogException(e); go = null; }
            finally { SceneManagement.Scenes.s_Building = prev; }
            if (go == null) return null;
            if (go.m_Transform.m_Parent == null && go.m_Scene != SceneManagement.Scenes.PrefabStore)
                Runtime.MoveToScene(go, SceneManagement.Scenes.PrefabStore);
            s_Prefabs[path] = go;
            return go;
        }

        public static Object Load(string path)
        {
            var prefab = LoadPrefab(path);
            if (prefab != null) return prefab;
            return Load(path, typeof(TextAsset));
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            path = Norm(path);
            if (type == typeof(GameObject)) return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface) return LoadPrefab(path)?.GetComponent(type);
            if (type == typeof(Object)) return Load(path);
            if (s_Cache.TryGetValue((path, type), out var cached) && cached) return cached;
            Object result;
            var file = FindFile(path);
            if (typeof(TextAsset).IsAssignableFrom(type))
            {
                if (file == null) return null;
                result = new TextAsset(File.ReadAllBytes(file));
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (file == null || type.IsAbstract) return null;
                result = LoadScriptable(type, File.ReadAllText(file), path);
            }
            else
            {
                if (type.IsAbstract) return null;
                try { result = (Object)Activator.CreateInstance(type, true); }
                catch (Exception) { return null; }
            }
            if (result == null) return null;
            if (string.IsNullOrEmpty(result.name)) result.name = Path.GetFileName(path);
            s_Cache[(path, type)] = result;
            return result;
        }

        internal static ScriptableObject LoadScriptable(Type type, string json, string path)
        {
            var outer = SerialRules.s_DeferredAwake;
            var created = new List<ScriptableObject>();
            SerialRules.s_DeferredAwake = created;
            ScriptableObject so;
            try
            {
                so = Runtime.CreateScriptableObject(type, s =>
                {
                    s.name = Path.GetFileName(path);
                    try { JsonConvert.PopulateObject(json, s, SerialRules.AssetSettings); }
                    catch (JsonException e) { Debug.LogError("Resources.Load(\"" + path + "\"): " + e.Message); }
                    SerialRules.AfterDeserialize(s);
                });
            }
            finally { SerialRules.s_DeferredAwake = outer; }
            foreach (var s in created) Runtime.AwakeScriptable(s);
            return so;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            foreach (var o in LoadAll(path, typeof(T))) if (o is T t) list.Add(t);
            return list.ToArray();
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            path = Norm(path);
            var result = new List<Object>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Object))
                foreach (var key in new List<string>(s_PrefabBuilders.Keys))
                    if (path.Length == 0 || key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase))
                    {
                        var o = Load(key, systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance);
                        if (o != null) { result.Add(o); seen.Add(key); }
                    }
            var dir = Path.Combine(RootFolder, path);
            if (Directory.Exists(dir) && systemTypeInstance != typeof(GameObject) && !typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (var f in files)
                {
                    if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                    var ext = Path.GetExtension(f).ToLowerInvariant();
                    if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && ext != ".json" && ext != ".asset") continue;
                    var rel = Path.GetRelativePath(RootFolder, f).Replace('\\', '/');
                    var dot = rel.LastIndexOf('.');
                    if (dot > rel.LastIndexOf('/')) rel = rel.Substring(0, dot);
                    if (!seen.Add(rel)) continue;
                    // With the Object type every file is loaded as a TextAsset, so JSON
                    // ScriptableObject assets come back as text, whereas Unity's LoadAll returns
                    // each asset as its own type.
                    var o = Load(rel, systemTypeInstance == typeof(Object) ? typeof(TextAsset) : systemTypeInstance);
                    if (o != null) result.Add(o);
                }
            }
            return Object.TypedArray(systemTypeInstance, result);
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded and the request completed before this returns, while Unity's
            // request finishes on a later frame.
            var r = new ResourceRequest { m_Asset = Load(path, type) };
            r.Complete();
            return r;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Only ScriptableObjects, GameObjects and their components are searched, so TextAssets
            // and other assets in the Resources cache are not found, unlike Unity, which returns
            // every loaded object of the type.
            var all = Runtime.FindAll(typeof(T), true, FindObjectsSortMode.None, true);
            var result = new T[all.Count];
            for (int i = 0; i < all.Count; i++) result[i] = (T)all[i];
            return result;
        }
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.TypedArray(type, Runtime.FindAll(type, true, FindObjectsSortMode.None, true));

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var kv in new List<KeyValuePair<(string, Type), Object>>(s_Cache))
                if (ReferenceEquals(kv.Value, assetToUnload)) s_Cache.Remove(kv.Key);
        }
        /// <summary>
        /// Unloads nothing and returns a finished operation, whereas Unity frees assets that are no
        /// longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Done();
    }
}
