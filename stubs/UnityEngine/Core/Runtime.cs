// Stand-in for the engine's native object registry: activation, hierarchy, destruction, searches and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        private static readonly List<(Object obj, double due)> s_PendingDestroy = new List<(Object, double)>();
        private static int s_Seq;

        // ---- creation ----
        internal static void RegisterGameObject(GameObject go, bool rect, bool placeInScene = true)
        {
            var t = rect ? new RectTransform() : (Transform)Activator.CreateInstance(typeof(Transform), true);
            t.m_GameObject = go;
            go.m_Transform = t;
            go.m_Components.Add(t);
            if (s_Loading != null) { go.m_Loading = true; s_Loading.Add(go); }
            if (!placeInScene) return;
            var scene = Scenes.CreationScene;
            go.m_Scene = scene;
            scene.roots.Add(t);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform)) return MakeRect(go);
            if (type.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                var existing = go.GetComponent(type);
                // Returns the component already there, whereas Unity logs an error and
                // AddComponent returns null when a DisallowMultipleComponent type is already
                // present.
                if (existing != null) return existing;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null && !req.IsAbstract) AddComponent(go, req);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            Attach(go, c);
            if (SerialRules.IsGameType(type)) SerialRules.Fill(c);
            if (IsActiveInHierarchy(go)) ActivateComponent(c);
            return c;
        }

        private static RectTransform MakeRect(GameObject go)
        {
            if (go.m_Transform is RectTransform r) return r;
            var old = go.m_Transform;
            r = new RectTransform { m_GameObject = go };
            r.CopyLocal(old);
            r.m_Parent = old.m_Parent;
            r.m_Children.AddRange(old.m_Children);
            foreach (var ch in r.m_Children) ch.m_Parent = r;
            var sib = Siblings(old);
            if (sib != null) sib[sib.IndexOf(old)] = r;
            go.m_Components[go.m_Components.IndexOf(old)] = r;
            go.m_Transform = r;
            old.m_Destroyed = true;
            return r;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            c.m_Seq = ++s_Seq;
            go.m_Components.Add(c);
            if (!(c is Transform)) { s_Components.Add(c); c.m_Registered = true; }
        }

        internal static ScriptableObject CreateScriptableObject(Type type, Action<ScriptableObject> populate)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject type.");
                return null;
            }
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            s_ScriptableObjects.Add(so);
            if (SerialRules.IsGameType(type)) SerialRules.Fill(so);
            populate?.Invoke(so);
            if (SerialRules.s_DeferredAwake != null) SerialRules.s_DeferredAwake.Add(so);
            else AwakeScriptable(so);
            return so;
        }

        internal static void AwakeScriptable(ScriptableObject so)
        {
            if (so.m_Destroyed) return;
            Messages.Call(so, "Awake");
            if (!so.m_Destroyed) Messages.Call(so, "OnEnable");
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                    if (t != null && (t.Name == name || t.FullName == name)) return t;
            }
            return null;
        }

        // ---- deferred activation (a scene's objects wake after the whole scene is built) ----
        private static List<GameObject> s_Loading;

        /// <summary>Runs build with Awake/OnEnable of the GameObjects it creates held back until it returns,
        /// as a scene load wakes its objects only after all of them exist and are wired.</summary>
        internal static void BuildDeferred(Action build)
        {
            if (s_Loading != null) { build(); return; }
            var created = new List<GameObject>();
            s_Loading = created;
            try { build(); }
            finally
            {
                s_Loading = null;
                foreach (var go in created) go.m_Loading = false;
                foreach (var go in created)
                    if (!go.m_Destroyed && IsActiveInHierarchy(go)) ActivateTree(go);
            }
        }

        // ---- activation ----
        internal static bool IsActiveInHierarchy(GameObject go)
        {
            if (go == null || go.m_Destroyed) return false;
            Transform t = go.m_Transform;
            while (true)
            {
                if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_Loading) return false;
                if (t.m_Parent == null) break;
                t = t.m_Parent;
            }
            var scene = t.m_GameObject.m_Scene;
            return scene == null || !scene.isPrefabStore;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_Destroyed || go.m_ActiveSelf == value) return;
            bool was = IsActiveInHierarchy(go);
            go.m_ActiveSelf = value;
            bool now = IsActiveInHierarchy(go);
            if (was != now) Propagate(go, now);
        }

        internal static void Propagate(GameObject go, bool active)
        {
            if (active) ActivateTree(go);
            else DeactivateTree(go);
        }

        private static void ActivateTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!IsActiveInHierarchy(go)) return;
                if (!c.m_Destroyed) ActivateComponent(c);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf && IsActiveInHierarchy(child.m_GameObject)) ActivateTree(child.m_GameObject);
        }

        private static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                DisableComponent(c);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) DeactivateTree(child.m_GameObject);
        }

        internal static void ActivateComponent(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Messages.Call(c, "Awake");
            }
            if (c.m_Destroyed || !IsActiveInHierarchy(c.m_GameObject)) return;
            if (c.IsSelfEnabled && !c.m_EnableSent)
            {
                c.m_EnableSent = true;
                Messages.Call(c, "OnEnable");
            }
        }

        private static void DisableComponent(Component c)
        {
            if (!c.m_EnableSent) return;
            c.m_EnableSent = false;
            Messages.Call(c, "OnDisable");
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || b.m_Destroyed || !IsActiveInHierarchy(b.m_GameObject)) return;
            if (b.m_Enabled) ActivateComponent(b);
            else DisableComponent(b);
        }

        // ---- hierarchy ----
        internal static SceneData SceneDataOf(GameObject go)
        {
            var t = go.m_Transform;
            while (t.m_Parent != null) t = t.m_Parent;
            return t.m_GameObject.m_Scene;
        }

        internal static Scene SceneOf(GameObject go) => new Scene(SceneDataOf(go)?.handle ?? 0);

        internal static List<Transform> Siblings(Transform t) => t.m_Parent != null ? t.m_Parent.m_Children : t.m_GameObject.m_Scene?.roots;

        internal static void SetParent(Transform t, Transform p, bool worldPositionStays)
        {
            if (t.m_Destroyed) return;
            if (p != null && p.IsChildOf(t))
            {
                Debug.LogError("Cannot set the parent of a Transform to itself or one of its children.");
                return;
            }
            if (ReferenceEquals(p, t.m_Parent)) return;
            var go = t.m_GameObject;
            var wp = t.position;
            var wr = t.rotation;
            var ws = t.lossyScale;
            bool was = IsActiveInHierarchy(go);
            var scene = SceneDataOf(go);
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else scene?.roots.Remove(t);
            t.m_Parent = p;
            if (p != null) { p.m_Children.Add(t); go.m_Scene = null; }
            else { go.m_Scene = scene; scene?.roots.Add(t); }
            if (worldPositionStays)
            {
                t.position = wp;
                t.rotation = wr;
                if (p != null)
                {
                    var ps = p.lossyScale;
                    t.localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                }
                else t.localScale = ws;
            }
            t.Changed();
            bool now = IsActiveInHierarchy(go);
            if (was != now) Propagate(go, now);
        }

        private static float Div(float a, float b) => b == 0f ? a : a / b;

        internal static void MoveToScene(GameObject go, SceneData scene)
        {
            var t = go.m_Transform;
            if (t.m_Parent != null) return;
            bool was = IsActiveInHierarchy(go);
            go.m_Scene?.roots.Remove(t);
            go.m_Scene = scene;
            scene.roots.Add(t);
            bool now = IsActiveInHierarchy(go);
            if (was != now) Propagate(go, now);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (go == null || go.m_Destroyed) return;
            if (go.m_Transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            MoveToScene(go, Scenes.DontDestroy);
        }

        // ---- destruction ----
        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed: destroy the GameObject instead.");
                return;
            }
            s_PendingDestroy.Add((obj, Time.timeAsDouble + Math.Max(0f, t)));
        }

        internal static void ProcessPendingDestroy()
        {
            if (s_PendingDestroy.Count == 0) return;
            double now = Time.timeAsDouble;
            var due = new List<Object>();
            for (int i = 0; i < s_PendingDestroy.Count; i++)
            {
                if (s_PendingDestroy[i].due <= now + 1e-9)
                {
                    due.Add(s_PendingDestroy[i].obj);
                    s_PendingDestroy.RemoveAt(i--);
                }
            }
            foreach (var o in due) DestroyImmediate(o);
        }

        internal static void DestroyImmediate(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyTree(go);
                    var t = go.m_Transform;
                    if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                    else go.m_Scene?.roots.Remove(t);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not allowed: destroy the GameObject instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.m_GameObject?.m_Components.Remove(c);
                    break;
                case ScriptableObject so:
                    Messages.Call(so, "OnDisable");
                    Messages.Call(so, "OnDestroy");
                    so.m_Destroyed = true;
                    s_ScriptableObjects.Remove(so);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (var child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
            go.m_Transform.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
            DisableComponent(c);
            if (c.m_Awoken) Messages.Call(c, "OnDestroy");
            c.m_Destroyed = true;
        }

        internal static void CompactComponents()
        {
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        /// <summary>Destroys every object at once (EngineLoop.Reset).</summary>
        internal static void DestroyEverything()
        {
            foreach (var scene in Scenes.AllSceneData())
                foreach (var root in scene.roots.ToArray()) DestroyImmediate(root.m_GameObject);
            foreach (var so in s_ScriptableObjects.ToArray()) DestroyImmediate(so);
            foreach (var c in s_Components) c.m_Destroyed = true;
            s_Components.Clear();
            s_ScriptableObjects.Clear();
            s_PendingDestroy.Clear();
        }

        // ---- searches ----
        /// <summary>Every GameObject of the loaded scenes and of the DontDestroyOnLoad scene, depth first in hierarchy order.</summary>
        internal static IEnumerable<GameObject> AllGameObjects(bool includePrefabs = false)
        {
            foreach (var scene in Scenes.SearchScenes(includePrefabs))
                foreach (var root in scene.roots.ToArray())
                    foreach (var go in Walk(root)) yield return go;
        }

        private static IEnumerable<GameObject> Walk(Transform t)
        {
            if (t.m_Destroyed) yield break;
            yield return t.m_GameObject;
            foreach (var c in t.m_Children.ToArray())
                foreach (var go in Walk(c)) yield return go;
        }

        internal static Object FindFirst(Type type, bool includeInactive)
        {
            var all = FindAll(type, includeInactive, FindObjectsSortMode.None, false, true);
            return all.Count > 0 ? all[0] : null;
        }

        internal static List<Object> FindAll(Type type, bool includeInactive, FindObjectsSortMode sort = FindObjectsSortMode.None, bool includePrefabs = false, bool firstOnly = false)
        {
            var result = new List<Object>();
            if (type == null) return result;
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object) || type.IsInterface)
                foreach (var so in s_ScriptableObjects)
                    if (!so.m_Destroyed && type.IsInstanceOfType(so)) { result.Add(so); if (firstOnly) return result; }
            bool wantsGo = type.IsAssignableFrom(typeof(GameObject));
            bool wantsComp = type.IsInterface || typeof(Component).IsAssignableFrom(type) || type == typeof(Object);
            if (wantsGo || wantsComp)
            {
                foreach (var go in AllGameObjects(includePrefabs))
                {
                    if (!includeInactive && !IsActiveInHierarchy(go)) continue;
                    if (wantsGo) { result.Add(go); if (firstOnly) return result; }
                    if (!wantsComp) continue;
                    foreach (var c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) { result.Add(c); if (firstOnly) return result; }
                }
            }
            if (sort == FindObjectsSortMode.InstanceID) result.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            return result;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var go in AllGameObjects())
                    if (go.name == name && IsActiveInHierarchy(go)) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            var path = name.Trim('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash), rest = slash < 0 ? "" : path.Substring(slash + 1);
            foreach (var go in AllGameObjects())
            {
                if (go.name != first || (rooted && go.m_Transform.m_Parent != null)) continue;
                var t = rest.Length == 0 ? go.m_Transform : go.m_Transform.Find(rest);
                if (t != null && IsActiveInHierarchy(t.m_GameObject)) return t.m_GameObject;
            }
            return null;
        }

        internal static GameObject FindWithTag(string tag)
        {
            foreach (var go in AllGameObjects())
                if (go.CompareTag(tag) && IsActiveInHierarchy(go)) return go;
            return null;
        }

        internal static GameObject[] FindAllWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var go in AllGameObjects())
                if (go.CompareTag(tag) && IsActiveInHierarchy(go)) l.Add(go);
            return l.ToArray();
        }

        // ---- component lookups ----
        internal static void Collect<T>(GameObject go, List<T> results, bool unused1, bool unused2)
        {
            foreach (var c in go.m_Components)
                if (!c.m_Destroyed && c is T t) results.Add(t);
        }

        internal static void Collect(GameObject go, Type type, List<Component> results, bool unused1, bool unused2)
        {
            foreach (var c in go.m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) results.Add(c);
        }

        internal static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !IsActiveInHierarchy(go)) return null;
            var c = go.GetComponent(type);
            if (c != null) return c;
            foreach (var child in go.m_Transform.m_Children)
            {
                c = FindInChildren(child.m_GameObject, type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        internal static void CollectInChildren<T>(GameObject go, List<T> results, bool includeInactive)
        {
            if (!includeInactive && !IsActiveInHierarchy(go)) return;
            Collect(go, results, false, false);
            foreach (var child in go.m_Transform.m_Children) CollectInChildren(child.m_GameObject, results, includeInactive);
        }

        internal static void CollectInChildren(GameObject go, Type type, List<Component> results, bool includeInactive)
        {
            if (!includeInactive && !IsActiveInHierarchy(go)) return;
            Collect(go, type, results, false, false);
            foreach (var child in go.m_Transform.m_Children) CollectInChildren(child.m_GameObject, type, results, includeInactive);
        }

        internal static Component FindInParent(GameObject go, Type type, bool includeInactive)
        {
            for (var t = go.m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !IsActiveInHierarchy(t.m_GameObject)) continue;
                var c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        internal static void CollectInParent<T>(GameObject go, List<T> results, bool includeInactive)
        {
            for (var t = go.m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || IsActiveInHierarchy(t.m_GameObject)) Collect(t.m_GameObject, results, false, false);
        }

        internal static void CollectInParent(GameObject go, Type type, List<Component> results, bool includeInactive)
        {
            for (var t = go.m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || IsActiveInHierarchy(t.m_GameObject)) Collect(t.m_GameObject, type, results, false, false);
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go:
                    return CloneHierarchy(go, parent, worldStays, position, rotation, out _);
                case Component c:
                {
                    CloneHierarchy(c.m_GameObject, parent, worldStays, position, rotation, out var map);
                    return (Object)map[c];
                }
                case ScriptableObject so:
                {
                    var copy = CreateScriptableObject(so.GetType(), s =>
                    {
                        CopyFields(so, s, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), typeof(ScriptableObject));
                        s.name = so.name + "(Clone)";
                    });
                    return copy;
                }
                default:
                {
                    var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                    CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), typeof(Object));
                    copy.name = original.name + "(Clone)";
                    return copy;
                }
            }
        }

        private static GameObject CloneHierarchy(GameObject src, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = CloneNode(src, map, pairs);
            root.SetName(src.name + "(Clone)");
            foreach (var (s, d) in pairs) CopyFields(s, d, map, typeof(Component));

            var rt = root.m_Transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (worldStays && position == null)
                {
                    rt.position = src.m_Transform.position;
                    rt.rotation = src.m_Transform.rotation;
                }
            }
            else
            {
                var scene = Scenes.CreationScene;
                root.m_Scene = scene;
                scene.roots.Add(rt);
            }
            if (position.HasValue) rt.position = position.Value;
            if (rotation.HasValue) rt.rotation = rotation.Value;
            if (IsActiveInHierarchy(root)) ActivateTree(root);
            return root;
        }

        private static GameObject CloneNode(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.m_Transform is RectTransform);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_Transform.CopyLocal(src.m_Transform);
            if (src.m_Transform is RectTransform sr) CopyFields(sr, go.m_Transform, map, typeof(Transform));
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, copy);
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.m_Transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                var cc = CloneNode(child.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Gathers every instance field below the engine base types, private and non-serialized
        /// ones included; Unity's Instantiate copies only serialized fields, so a clone here keeps
        /// [NonSerialized] and plain private values that Unity would leave at their defaults.
        /// </summary>
        private static FieldInfo[] CopyableFields(Type type, Type stop)
        {
            lock (s_CopyFields)
            {
                if (s_CopyFields.TryGetValue(type, out var f)) return f;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != stop && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                     && t != typeof(Transform) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Delegate).IsAssignableFrom(fi.FieldType) && !SerialRules.IsSerializedField(fi)) continue;
                        list.Add(fi);
                    }
                }
                f = list.ToArray();
                s_CopyFields[type] = f;
                return f;
            }
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stop)
        {
            foreach (var f in CopyableFields(src.GetType(), stop))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
        }

        private static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string) return v;
            if (depth >= 7) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array arr && type.GetArrayRank() == 1)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                map[v] = copy;
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CloneValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (var e in (IList)v) list.Add(CloneValue(e, map, depth + 1));
                return list;
            }
            // Delegates are copied with each target remapped to its clone where one exists; Unity
            // does not serialize delegates, so its clones get none of these.
            if (v is Delegate d)
            {
                Delegate result = null;
                foreach (var part in d.GetInvocationList())
                {
                    var p = part;
                    if (part.Target is Object t && map.TryGetValue(t, out var nt))
                    {
                        try { p = Delegate.CreateDelegate(part.GetType(), nt, part.Method); } catch (ArgumentException) { }
                    }
                    result = Delegate.Combine(result, p);
                }
                return result;
            }
            // Every field of a [Serializable] class is copied, [NonSerialized] ones included,
            // although Unity's serializer skips those.
            if (!type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object copy;
                try { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
                catch { return v; }
                map[v] = copy;
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // Other reference types, such as dictionaries, are shared with the source; Unity does
            // not serialize them, so its clone would not receive the source's instance.
            return v;
        }
    }
}
