// Stand-in for the engine's serialization rules: which fields it serializes, the loader's filling of null serialized fields
// when a game component or ScriptableObject is created, and the Newtonsoft contract used by Resources and JsonUtility.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class SerialRules
    {
        private static readonly Assembly s_Stubs = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        [ThreadStatic] internal static List<ScriptableObject> s_DeferredAwake;
        /// <summary>
        /// Nested filling stops at this depth here, while Unity's serialization depth limit is 10.
        /// </summary>
        private const int MaxDepth = 7;

        internal static bool IsGameType(Type t) => t.Assembly != s_Stubs;

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType, true);
        }

        private static bool IsCollection(Type t) => t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

        internal static bool IsSerializableType(Type t, bool allowCollection)
        {
            // Decimal counts as serializable here; Unity does not serialize decimal fields.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            // SerializeReference is never checked, so interface and abstract fields are not
            // serialized here, unlike Unity, which serializes them when they carry that attribute.
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if ((t.Namespace ?? "").StartsWith("System")) return false;
            if (t.IsValueType && t.Assembly == s_Stubs) return true;
            if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
            // a game class deriving from an engine [Serializable] class (a UnityEvent<T> subclass) serializes as its base does
            for (var b = t.BaseType; b != null && b != typeof(object); b = b.BaseType)
                if (b.Assembly == s_Stubs && b.IsDefined(typeof(SerializableAttribute), false)) return true;
            return false;
        }

        /// <summary>The fields the engine serializes, from the base type down; gameOnly leaves out fields declared by stand-in types.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var arr)) return arr;
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
                var list = new List<FieldInfo>();
                foreach (var t in chain)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerializedField(f)) list.Add(f);
                arr = list.ToArray();
                s_Fields[type] = arr;
                return arr;
            }
        }

        // ---- the loader's filling of null serialized fields ----
        internal static void Fill(Object target) => Fill(target, target, 0);

        private static void Fill(object target, Object owner, int depth)
        {
            if (depth >= MaxDepth) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (!IsGameType(f.DeclaringType)) continue;
                try
                {
                    var v = f.GetValue(target);
                    var ft = f.FieldType;
                    if (v == null)
                    {
                        v = CreateDefault(ft, f.Name, owner, depth);
                        if (v != null) f.SetValue(target, v);
                    }
                    else if (ft.IsValueType)
                    {
                        if (!ft.IsPrimitive && !ft.IsEnum && IsGameType(ft) && ft.IsDefined(typeof(SerializableAttribute), false))
                        {
                            Fill(v, owner, depth + 1);
                            f.SetValue(target, v);
                        }
                    }
                    else FillExisting(v, owner, depth);
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        private static void FillExisting(object v, Object owner, int depth)
        {
            var t = v.GetType();
            if (v is Object || v is string) return;
            if (v is Array arr)
            {
                var et = t.GetElementType();
                if (!IsPlainSerializable(et)) return;
                for (int i = 0; i < arr.Length; i++)
                {
                    var e = arr.GetValue(i);
                    if (e == null) arr.SetValue(CreateDefault(et, "", owner, depth), i);
                    else if (IsGameType(e.GetType())) Fill(e, owner, depth + 1);
                }
            }
            else if (v is System.Collections.IList list && t.IsGenericType)
            {
                var et = t.GetGenericArguments()[0];
                if (!IsPlainSerializable(et)) return;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null) list[i] = CreateDefault(et, "", owner, depth);
                    else if (IsGameType(list[i].GetType())) Fill(list[i], owner, depth + 1);
                }
            }
            else if (IsGameType(t) && t.IsDefined(typeof(SerializableAttribute), false)) Fill(v, owner, depth + 1);
        }

        private static bool IsPlainSerializable(Type t) =>
            !t.IsValueType && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !IsCollection(t) && IsSerializableType(t, false);

        private static object CreateDefault(Type ft, string fieldName, Object owner, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            // Unity leaves a null field that references an engine object unassigned; here a
            // GameObject or Component field on a component gets a new child object named after the
            // field, and other engine object types get a new instance.
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (IsGameType(ft) || ft.IsAbstract) return null;
                var ownerGo = (owner as Component)?.m_GameObject;
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    if (ownerGo == null) return null;
                    var child = ft == typeof(RectTransform) || ownerGo.m_Transform is RectTransform
                        ? new GameObject(fieldName, typeof(RectTransform)) : new GameObject(fieldName);
                    child.m_Transform.SetParent(ownerGo.m_Transform, false);
                    if (ft == typeof(GameObject)) return child;
                    if (typeof(Transform).IsAssignableFrom(ft)) return child.m_Transform;
                    return child.AddComponent(ft);
                }
                if (typeof(ScriptableObject).IsAssignableFrom(ft)) return Runtime.CreateScriptableObject(ft, null);
                try { return Activator.CreateInstance(ft, true); }
                catch (Exception) { return null; }
            }
            if (ft.IsValueType || ft.IsAbstract || ft.IsInterface || !IsSerializableType(ft, false)) return null;
            if (depth + 1 >= MaxDepth || ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            object obj;
            try { obj = Activator.CreateInstance(ft, true); }
            catch (Exception) { return null; }
            if (IsGameType(ft)) Fill(obj, owner, depth + 1);
            return obj;
        }

        // ---- JSON with the engine's field contract ----
        internal sealed class UnityContractResolver : DefaultContractResolver
        {
            private readonly bool m_AssetNames;
            internal UnityContractResolver(bool assetNames) { m_AssetNames = assetNames; }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                var byName = new Dictionary<string, int>();
                foreach (var f in SerializedFields(objectType))
                {
                    // a field hiding a base field of the same name wins, as in the engine
                    if (byName.TryGetValue(f.Name, out int i)) list[i] = f;
                    else { byName[f.Name] = list.Count; list.Add(f); }
                }
                if (m_AssetNames && typeof(Object).IsAssignableFrom(objectType))
                    list.Add(typeof(Object).GetProperty(nameof(Object.name)));
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                p.Ignored = false;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (typeof(ScriptableObject).IsAssignableFrom(objectType) && !objectType.IsAbstract)
                    c.DefaultCreator = () => Runtime.CreateScriptableObject(objectType, null);
                else if (typeof(Object).IsAssignableFrom(objectType) && !typeof(Component).IsAssignableFrom(objectType) && objectType != typeof(GameObject) && !objectType.IsAbstract)
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                return c;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                var c = base.CreateContract(objectType);
                if (m_AssetNames && typeof(Object).IsAssignableFrom(objectType)) c.Converter = new AssetPathConverter(objectType);
                return c;
            }
        }

        /// <summary>In Resources JSON, an engine object written as a string is loaded from Resources by that path.</summary>
        private sealed class AssetPathConverter : JsonConverter
        {
            private readonly Type m_Type;
            public AssetPathConverter(Type type) { m_Type = type; }
            public override bool CanConvert(Type objectType) => objectType == m_Type;
            public override bool CanWrite => false;
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.String) return Resources.Load((string)reader.Value, objectType);
                if (typeof(Component).IsAssignableFrom(objectType) || objectType == typeof(GameObject)) { reader.Skip(); return null; }
                var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(objectType);
                var target = existingValue ?? contract.DefaultCreator?.Invoke();
                if (target == null) { reader.Skip(); return null; }
                serializer.Populate(reader, target);
                AfterDeserialize(target);
                return target;
            }
        }

        internal static void AfterDeserialize(object target)
        {
            if (target is ISerializationCallbackReceiver r)
            {
                try { r.OnAfterDeserialize(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static readonly JsonSerializerSettings AssetSettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(true),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        /// <summary>
        /// Without asset names, a field holding an engine object is written as a nested JSON object
        /// of its serialized fields, where Unity's JsonUtility writes the object's instance ID.
        /// </summary>
        internal static readonly JsonSerializerSettings UtilitySettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(false),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };
    }
}
