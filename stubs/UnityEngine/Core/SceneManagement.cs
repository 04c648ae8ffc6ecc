// Stand-in for UnityEngine.SceneManagement (engine): scenes as lists of root objects; loads complete at the end of a frame.
// Host/tests: SceneManager.RegisterSceneBuilder(name, build) registers the Action that creates a scene's objects when it loads
// (a scene without a builder loads empty; the objects it creates get Awake/OnEnable only after it returns, so it can wire
// their references first, as a scene file would); SceneManager.SetBuildScenes(names...) sets the build-settings list used by index.
// The first active scene is "Main". Registrations survive EngineLoop.Reset().
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        internal int handle;
        internal string name, path;
        internal int buildIndex => isPrefabStore || this == Scenes.s_DontDestroy ? -1 : Scenes.BuildIndexOf(name);
        internal bool isLoaded;
        internal bool isPrefabStore;
        internal readonly List<Transform> roots = new List<Transform>();
    }

    public struct Scene : IEquatable<Scene>
    {
        private readonly int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        internal SceneData Data => Scenes.Get(m_Handle);

        public int handle => m_Handle;
        public string name => Data?.name;
        public string path => Data?.path;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data?.isLoaded ?? false;
        public bool isDirty => false;
        public int rootCount => Data?.roots.Count ?? 0;
        public bool IsValid() => Data != null;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            GetRootGameObjects(l);
            return l.ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            var d = Data;
            if (d == null) return;
            foreach (var t in d.roots) if (!t.m_Destroyed) rootGameObjects.Add(t.m_GameObject);
        }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object obj) => obj is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
        public override string ToString() => name ?? "Invalid scene";
    }

    /// <summary>Engine-side scene state: loaded scenes, the active one, DontDestroyOnLoad and the hidden prefab store.</summary>
    internal static class Scenes
    {
        private static readonly Dictionary<int, SceneData> s_ByHandle = new Dictionary<int, SceneData>();
        internal static readonly List<SceneData> s_Loaded = new List<SceneData>();
        internal static readonly List<string> s_BuildScenes = new List<string>();
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<(AsyncOperation op, int frame, Action run)> s_Pending = new List<(AsyncOperation, int, Action)>();
        private static int s_NextHandle;
        internal static SceneData s_Active, s_DontDestroy, s_PrefabStore, s_Building;

        static Scenes() { Init(); }

        internal static void Init()
        {
            s_ByHandle.Clear();
            s_Loaded.Clear();
            s_Pending.Clear();
            s_DontDestroy = New("DontDestroyOnLoad", "");
            s_DontDestroy.isLoaded = true;
            s_PrefabStore = New("Prefabs", "");
            s_PrefabStore.isPrefabStore = true;
            s_Active = New("Main", null);
            s_Active.isLoaded = true;
            s_Loaded.Add(s_Active);
            s_Building = null;
        }

        private static SceneData New(string name, string path)
        {
            // A scene loaded by a bare name gets the made-up path Assets/Scenes/<name>.unity here,
            // whatever the build-settings entry holds; Unity reports the scene's real asset path.
            var d = new SceneData { handle = ++s_NextHandle, name = name, path = path ?? "Assets/Scenes/" + name + ".unity" };
            s_ByHandle[d.handle] = d;
            return d;
        }

        internal static SceneData Get(int handle) => s_ByHandle.TryGetValue(handle, out var d) ? d : null;
        internal static SceneData DontDestroy => s_DontDestroy;
        internal static SceneData PrefabStore => s_PrefabStore;
        /// <summary>Where a new GameObject goes: the scene being built, else the active scene.</summary>
        internal static SceneData CreationScene => s_Building ?? s_Active;

        internal static IEnumerable<SceneData> AllSceneData()
        {
            foreach (var s in s_Loaded.ToArray()) yield return s;
            yield return s_DontDestroy;
            yield return s_PrefabStore;
        }

        internal static IEnumerable<SceneData> SearchScenes(bool includePrefabs)
        {
            foreach (var s in s_Loaded.ToArray()) yield return s;
            yield return s_DontDestroy;
            if (includePrefabs) yield return s_PrefabStore;
        }

        internal static string NameOf(string nameOrPath) => Path.GetFileNameWithoutExtension(nameOrPath ?? "");

        internal static int BuildIndexOf(string name)
        {
            for (int i = 0; i < s_BuildScenes.Count; i++)
                if (string.Equals(NameOf(s_BuildScenes[i]), name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        internal static SceneData FindLoaded(string nameOrPath)
        {
            var n = NameOf(nameOrPath);
            foreach (var s in s_Loaded)
                if (string.Equals(s.name, n, StringComparison.OrdinalIgnoreCase) || s.path == nameOrPath) return s;
            return null;
        }

        /// <summary>Queues work to run at the end of a frame later than minFrame (see EngineLoop.Frame).</summary>
        internal static void Queue(AsyncOperation op, int minFrame, Action run) => s_Pending.Add((op, minFrame, run));

        internal static void ProcessPending()
        {
            if (s_Pending.Count == 0) return;
            foreach (var p in s_Pending.ToArray())
            {
                if (Time.frameCount < p.frame) continue;
                if (p.op != null && !p.op.allowSceneActivation) { p.op.progress = 0.9f; continue; }
                s_Pending.Remove(p);
                p.run();
                p.op?.Complete();
            }
        }

        internal static Scene Load(string nameOrPath, LoadSceneMode mode)
        {
            var name = NameOf(nameOrPath);
            var path = nameOrPath != null && nameOrPath.Contains("/") ? nameOrPath : null;
            var old = s_Active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in s_Loaded.ToArray()) Unload(s, true);
                Time.s_LevelLoadTime = Time.s_Time;
            }
            var d = New(name, path);
            d.isLoaded = true;
            s_Loaded.Add(d);
            if (mode == LoadSceneMode.Single || s_Active == null || !s_Active.isLoaded) s_Active = d;
            var prev = s_Building;
            s_Building = d;
            try
            {
                if (s_Builders.TryGetValue(name, out var build)) Runtime.BuildDeferred(build);
            }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Building = prev; }
            SceneManager.RaiseLoaded(new Scene(d.handle), mode);
            if (s_Active != old) SceneManager.RaiseActiveChanged(old, s_Active);
            return new Scene(d.handle);
        }

        internal static void Unload(SceneData d, bool forSingleLoad = false)
        {
            if (d == null || !d.isLoaded) return;
            foreach (var t in d.roots.ToArray()) Runtime.DestroyImmediate(t.m_GameObject);
            d.isLoaded = false;
            s_Loaded.Remove(d);
            if (s_Active == d && !forSingleLoad)
            {
                var old = s_Active;
                s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : null;
                if (s_Active != null) SceneManager.RaiseActiveChanged(old, s_Active);
            }
            SceneManager.RaiseUnloaded(new Scene(d.handle));
            if (s_Loaded.Count == 0 && !forSingleLoad)
            {
                // the engine always has a scene; an empty one stands in until the next load completes
                s_Active = New("Untitled", null);
                s_Active.isLoaded = true;
                s_Loaded.Add(s_Active);
            }
        }
    }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Host/tests: registers the Action that creates the objects of the scene with that name when it loads.</summary>
        public static void RegisterSceneBuilder(string name, Action build) => Scenes.s_Builders[Scenes.NameOf(name)] = build;

        /// <summary>Host/tests: the build-settings scene list (names or paths), used by LoadScene(int) and buildIndex.</summary>
        public static void SetBuildScenes(params string[] names)
        {
            Scenes.s_BuildScenes.Clear();
            if (names != null) Scenes.s_BuildScenes.AddRange(names);
        }

        public static int sceneCount => Scenes.s_Loaded.Count;
        /// <summary>
        /// Pending loads never enter the loaded list, so this always equals sceneCount here; in
        /// Unity, sceneCount also counts scenes that are still loading.
        /// </summary>
        public static int loadedSceneCount => Scenes.s_Loaded.Count;
        public static int sceneCountInBuildSettings => Scenes.s_BuildScenes.Count;

        public static Scene GetActiveScene() => new Scene(Scenes.s_Active?.handle ?? 0);
        public static bool SetActiveScene(Scene scene)
        {
            var d = scene.Data;
            if (d == null || !d.isLoaded || d == Scenes.s_DontDestroy || d.isPrefabStore) return false;
            var old = Scenes.s_Active;
            if (old == d) return true;
            Scenes.s_Active = d;
            RaiseActiveChanged(old, d);
            return true;
        }
        public static Scene GetSceneAt(int index)
        {
            if (index < 0 || index >= Scenes.s_Loaded.Count) throw new ArgumentException("Invalid scene index " + index);
            return new Scene(Scenes.s_Loaded[index].handle);
        }
        public static Scene GetSceneByName(string name) => new Scene(Scenes.FindLoaded(name)?.handle ?? 0);
        public static Scene GetSceneByPath(string scenePath) => new Scene(Scenes.FindLoaded(scenePath)?.handle ?? 0);
        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (var s in Scenes.s_Loaded) if (s.buildIndex == buildIndex && buildIndex >= 0) return new Scene(s.handle);
            return default;
        }

        private static string BuildName(int index)
        {
            if (index < 0 || index >= Scenes.s_BuildScenes.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene build index " + index);
                return null;
            }
            return Scenes.s_BuildScenes[index];
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// Any name loads here, whether or not the build-settings list holds it, and a name with no
        /// registered builder loads as an empty scene; Unity logs an error and loads nothing for a
        /// scene missing from the build settings.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Scenes.Queue(null, Time.frameCount, () => Scenes.Load(sceneName, mode));
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            var n = BuildName(sceneBuildIndex);
            if (n != null) LoadScene(n, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // For a name outside the build-settings list this still returns an operation and loads
            // the scene; Unity returns null and logs an error.
            var op = new AsyncOperation();
            Scenes.Queue(op, Time.frameCount + 1, () => Scenes.Load(sceneName, mode));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var n = BuildName(sceneBuildIndex);
            return n == null ? null : LoadSceneAsync(n, mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(Scenes.FindLoaded(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex).Data);
        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene.Data);

        private static AsyncOperation UnloadSceneAsync(SceneData d)
        {
            if (d == null || !d.isLoaded || Scenes.s_Loaded.Count <= 1)
            {
                Debug.LogWarning("Unloading the last loaded scene or an invalid scene is not supported.");
                return null;
            }
            var op = new AsyncOperation();
            Scenes.Queue(op, Time.frameCount + 1, () => Scenes.Unload(d));
            return op;
        }

        internal static void RaiseLoaded(Scene s, LoadSceneMode mode)
        {
            try { sceneLoaded?.Invoke(s, mode); } catch (Exception e) { Debug.LogException(e); }
        }
        internal static void RaiseUnloaded(Scene s)
        {
            try { sceneUnloaded?.Invoke(s); } catch (Exception e) { Debug.LogException(e); }
        }
        internal static void RaiseActiveChanged(SceneData a, SceneData b)
        {
            try { activeSceneChanged?.Invoke(new Scene(a?.handle ?? 0), new Scene(b?.handle ?? 0)); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}
