// Stand-in for the engine's script messaging: methods looked up by name on the script's type (public or not), cached per type;
// exceptions are logged with Debug.LogException and never stop the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> s_NoArg = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_All = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>The parameterless instance method of that name, searched from the type up its bases.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            var key = (type, name);
            if (s_NoArg.TryGetValue(key, out var mi)) return mi;
            for (var t = type; t != null && mi == null; t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition) { mi = m; break; }
            s_NoArg[key] = mi;
            return mi;
        }

        private static MethodInfo[] FindAll(Type type, string name)
        {
            var key = (type, name);
            if (s_All.TryGetValue(key, out var arr)) return arr;
            var list = new List<MethodInfo>();
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            arr = list.ToArray();
            s_All[key] = arr;
            return arr;
        }

        internal static bool Has(Object target, string name) => Find(target.GetType(), name) != null;

        /// <summary>Sends a lifecycle message; a Start that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(Object target, string name)
        {
            var mi = Find(target.GetType(), name);
            if (mi == null) return;
            var r = Invoke(mi, target, null);
            if (r is IEnumerator e && target is MonoBehaviour mb && !mb.m_Destroyed) Coroutines.Start(mb, e, null);
        }

        internal static object Invoke(MethodInfo mi, object target, object[] args)
        {
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static IEnumerator InvokeForEnumerator(MonoBehaviour mb, string name, object value)
        {
            foreach (var m in FindAll(mb.GetType(), name))
            {
                var ps = m.GetParameters();
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                if (ps.Length == 0) return Invoke(m, mb, null) as IEnumerator;
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    return Invoke(m, mb, new[] { value }) as IEnumerator;
            }
            return null;
        }

        /// <summary>Calls a method by name with an optional argument; true if a method received it.</summary>
        internal static bool TrySend(Object target, string name, object value)
        {
            MethodInfo zero = null;
            foreach (var m in FindAll(target.GetType(), name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { zero ??= m; continue; }
                if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
                {
                    var r = Invoke(m, target, new[] { value });
                    if (r is IEnumerator e && target is MonoBehaviour mb) Coroutines.Start(mb, e, null);
                    return true;
                }
            }
            if (zero == null) return false;
            var res = Invoke(zero, target, null);
            if (res is IEnumerator en && target is MonoBehaviour b) Coroutines.Start(b, en, null);
            return true;
        }

        /// <summary>direction: 0 this object, -1 this and its parents, 1 this and all its children.</summary>
        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options, int direction)
        {
            bool received = false;
            var targets = new List<GameObject>();
            if (direction < 0) for (var t = go.m_Transform; t != null; t = t.m_Parent) targets.Add(t.m_GameObject);
            else if (direction > 0) AddTree(go, targets);
            else targets.Add(go);
            foreach (var target in targets)
            {
                if (!Runtime.IsActiveInHierarchy(target) && direction != 0) continue;
                foreach (var c in target.m_Components.ToArray())
                    if (c is MonoBehaviour && !c.m_Destroyed && TrySend(c, name, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        private static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.m_Transform.m_Children) AddTree(c.m_GameObject, list);
        }
    }

    /// <summary>Invoke / InvokeRepeating timers (scaled time), run once a frame after the coroutines.</summary>
    internal static class Invokes
    {
        private sealed class Entry { public MonoBehaviour owner; public string name; public double due; public float rate; public bool dead; }
        private static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float time, float repeatRate)
        {
            // Here a zero rate throws and a negative rate gives one call before the entry is
            // dropped; the engine's InvokeRepeating instead throws for any rate at or below
            // 0.00001 except zero.
            if (repeatRate == 0f || (repeatRate > 0f && repeatRate < 0.00001f))
                throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            s_Entries.Add(new Entry { owner = owner, name = name, due = Time.timeAsDouble + Math.Max(0f, time), rate = repeatRate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            foreach (var e in s_Entries)
                if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.dead = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (var e in s_Entries)
                if (!e.dead && ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) return true;
            return false;
        }

        internal static void Run()
        {
            double now = Time.timeAsDouble;
            foreach (var e in s_Entries.ToArray())
            {
                if (e.dead) continue;
                if (e.owner.m_Destroyed) { e.dead = true; continue; }
                if (e.due > now + 1e-9) continue;
                if (e.rate < 0f) e.dead = true;
                else e.due += e.rate;
                var mi = Messages.Find(e.owner.GetType(), e.name);
                if (mi == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                else Messages.Invoke(mi, e.owner, null);
            }
            s_Entries.RemoveAll(x => x.dead);
        }

        internal static void Clear() => s_Entries.Clear();
    }
}
