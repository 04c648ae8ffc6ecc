// Stand-in for UnityEngine.Object (engine): base of every engine object; fake null, Instantiate, Destroy, Find*.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FindObjectsSortMode { None = 0, InstanceID = 1 }
    public enum FindObjectsInactive { Exclude = 0, Include = 1 }

    public class Object
    {
        private static int s_NextId;
        private readonly int m_InstanceID = --s_NextId;
        private string m_Name = "";
        internal bool m_Destroyed;

        public Object() { }

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";
        public int GetInstanceID() => m_InstanceID;
        public override string ToString() => (this ? name : "null") + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && !this);
        public override int GetHashCode() => m_InstanceID;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.m_Destroyed, bn = ReferenceEquals(b, null) || b.m_Destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Instantiate
        public static Object Instantiate(Object original) => Runtime.Instantiate(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Runtime.Instantiate(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Runtime.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Runtime.Instantiate(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Runtime.Instantiate(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        // Destroy
        public static void Destroy(Object obj) => Runtime.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Runtime.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Runtime.DestroyImmediate(obj);
        /// <summary>
        /// allowDestroyingAssets is ignored here, whereas Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Runtime.DestroyImmediate(obj);
        public static void DontDestroyOnLoad(Object target) => Runtime.DontDestroyOnLoad(target);

        // Find
        public static T FindObjectOfType<T>() where T : Object => (T)Runtime.FindFirst(typeof(T), false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)Runtime.FindFirst(typeof(T), includeInactive);
        public static Object FindObjectOfType(Type type) => Runtime.FindFirst(type, false);
        public static Object FindObjectOfType(Type type, bool includeInactive) => Runtime.FindFirst(type, includeInactive);
        public static T[] FindObjectsOfType<T>() where T : Object => ToArray<T>(Runtime.FindAll(typeof(T), false));
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => ToArray<T>(Runtime.FindAll(typeof(T), includeInactive));
        public static Object[] FindObjectsOfType(Type type) => TypedArray(type, Runtime.FindAll(type, false));
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) => TypedArray(type, Runtime.FindAll(type, includeInactive));
        public static T FindFirstObjectByType<T>() where T : Object => (T)Runtime.FindFirst(typeof(T), false);
        public static T FindFirstObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object => (T)Runtime.FindFirst(typeof(T), findObjectsInactive == FindObjectsInactive.Include);
        public static Object FindFirstObjectByType(Type type) => Runtime.FindFirst(type, false);
        public static Object FindFirstObjectByType(Type type, FindObjectsInactive findObjectsInactive) => Runtime.FindFirst(type, findObjectsInactive == FindObjectsInactive.Include);
        public static T FindAnyObjectByType<T>() where T : Object => (T)Runtime.FindFirst(typeof(T), false);
        public static T FindAnyObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object => (T)Runtime.FindFirst(typeof(T), findObjectsInactive == FindObjectsInactive.Include);
        public static Object FindAnyObjectByType(Type type) => Runtime.FindFirst(type, false);
        public static Object FindAnyObjectByType(Type type, FindObjectsInactive findObjectsInactive) => Runtime.FindFirst(type, findObjectsInactive == FindObjectsInactive.Include);
        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object => ToArray<T>(Runtime.FindAll(typeof(T), false, sortMode));
        public static T[] FindObjectsByType<T>(FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode) where T : Object => ToArray<T>(Runtime.FindAll(typeof(T), findObjectsInactive == FindObjectsInactive.Include, sortMode));
        public static Object[] FindObjectsByType(Type type, FindObjectsSortMode sortMode) => TypedArray(type, Runtime.FindAll(type, false, sortMode));
        public static Object[] FindObjectsByType(Type type, FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode) => TypedArray(type, Runtime.FindAll(type, findObjectsInactive == FindObjectsInactive.Include, sortMode));

        /// <summary>As the engine, the array's element type is the requested type (so `as T[]` works).</summary>
        internal static Object[] TypedArray(Type type, List<Object> list)
        {
            var arr = type != null && typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, list.Count) : new Object[list.Count];
            for (int i = 0; i < list.Count; i++) arr[i] = list[i];
            return arr;
        }

        private static T[] ToArray<T>(List<Object> list) where T : Object
        {
            var result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)list[i];
            return result;
        }
    }
}
