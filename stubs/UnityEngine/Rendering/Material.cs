// Stand-in for UnityEngine.Material, MaterialPropertyBlock and Shader (engine): no GPU; properties are kept by id so values read back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Property values by Shader.PropertyToID id, and keywords. Owned by one object: a copy made field by field (Instantiate) takes its own sheet on first use.</summary>
    internal sealed class PropertySheet
    {
        internal readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
        internal readonly HashSet<string> m_Keywords = new HashSet<string>();
        private readonly object m_Owner;

        public PropertySheet(object owner) { m_Owner = owner; }

        /// <summary>The sheet for owner: this one, or a copy of it when owner is a field-by-field clone of the original owner.</summary>
        public PropertySheet For(object owner)
        {
            if (ReferenceEquals(m_Owner, owner)) return this;
            var copy = new PropertySheet(owner);
            copy.CopyFrom(this);
            return copy;
        }

        public bool IsEmpty => m_Values.Count == 0;
        public void Clear() => m_Values.Clear();
        public bool Has(int id) => m_Values.ContainsKey(id);
        public void Set(int id, object value) => m_Values[id] = value;
        public T Get<T>(int id) => m_Values.TryGetValue(id, out object v) && v is T t ? t : default;

        public float GetFloat(int id)
        {
            if (!m_Values.TryGetValue(id, out object v)) return 0f;
            return v is float f ? f : v is int i ? i : 0f;
        }

        public void CopyFrom(PropertySheet other)
        {
            m_Values.Clear();
            m_Keywords.Clear();
            if (other == null) return;
            foreach (var kv in other.m_Values) m_Values[kv.Key] = kv.Value;
            m_Keywords.UnionWith(other.m_Keywords);
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
        private static readonly PropertySheet s_Globals = new PropertySheet(null);

        internal Shader() { }

        /// <summary>A stable id per property name.</summary>
        public static int PropertyToID(string name)
        {
            name = name ?? "";
            if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }

        /// <summary>Every name finds a shader (the same one each time).</summary>
        public static Shader Find(string name)
        {
            // Unity returns null for a name it cannot find. This stub makes and caches a new
            // shader for any name, so a null check after Find never fires here.
            if (!s_Found.TryGetValue(name ?? "", out Shader s)) s_Found[name ?? ""] = s = new Shader { name = name };
            return s;
        }

        public static void SetGlobalFloat(string name, float value) => s_Globals.Set(PropertyToID(name), value);
        public static void SetGlobalFloat(int nameID, float value) => s_Globals.Set(nameID, value);
        public static void SetGlobalInt(string name, int value) => s_Globals.Set(PropertyToID(name), (float)value);
        public static void SetGlobalInt(int nameID, int value) => s_Globals.Set(nameID, (float)value);
        public static void SetGlobalColor(string name, Color value) => s_Globals.Set(PropertyToID(name), value);
        public static void SetGlobalColor(int nameID, Color value) => s_Globals.Set(nameID, value);
        public static void SetGlobalVector(string name, Vector4 value) => s_Globals.Set(PropertyToID(name), value);
        public static void SetGlobalVector(int nameID, Vector4 value) => s_Globals.Set(nameID, value);
        public static void SetGlobalTexture(string name, Texture value) => s_Globals.Set(PropertyToID(name), value);
        public static void SetGlobalTexture(int nameID, Texture value) => s_Globals.Set(nameID, value);
        public static float GetGlobalFloat(string name) => s_Globals.GetFloat(PropertyToID(name));
        public static float GetGlobalFloat(int nameID) => s_Globals.GetFloat(nameID);
        public static Color GetGlobalColor(int nameID) => s_Globals.Get<Color>(nameID);
        public static Vector4 GetGlobalVector(int nameID) => s_Globals.Get<Vector4>(nameID);
        public static Texture GetGlobalTexture(int nameID) => s_Globals.Get<Texture>(nameID);
    }

    public class Material : Object
    {
        private PropertySheet m_OwnSheet;
        private int m_RenderQueue = -1;

        internal PropertySheet m_Sheet => m_OwnSheet = (m_OwnSheet ?? new PropertySheet(this)).For(this);
        private HashSet<string> m_Keywords => m_Sheet.m_Keywords;

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        /// <summary>
        /// Any negative value, including the starting -1, reads back as 2000. Unity reads a stored
        /// -1 as the shader's own queue, which need not be 2000.
        /// </summary>
        public int renderQueue { get => m_RenderQueue >= 0 ? m_RenderQueue : 2000; set => m_RenderQueue = value; }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            shader = mat.shader;
            m_RenderQueue = mat.m_RenderQueue;
            m_Sheet.CopyFrom(mat.m_Sheet);
        }

        /// <summary>Without shaders to ask, every material has every property.</summary>
        public bool HasProperty(string name) => true;
        /// <summary>
        /// Like the name overload, this gives true even for an id that was never set. Unity answers
        /// from the shader and gives false for a property it lacks.
        /// </summary>
        public bool HasProperty(int nameID) => true;

        public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => m_Keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => m_Keywords.Contains(keyword);
        public string[] shaderKeywords
        {
            get { var a = new string[m_Keywords.Count]; m_Keywords.CopyTo(a); return a; }
            set { m_Keywords.Clear(); if (value != null) m_Keywords.UnionWith(value); }
        }

        public void SetFloat(string name, float value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => m_Sheet.Set(nameID, value);
        public float GetFloat(string name) => m_Sheet.GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => m_Sheet.GetFloat(nameID);
        public void SetInt(string name, int value) => m_Sheet.Set(Shader.PropertyToID(name), (float)value);
        public void SetInt(int nameID, int value) => m_Sheet.Set(nameID, (float)value);
        public int GetInt(string name) => (int)m_Sheet.GetFloat(Shader.PropertyToID(name));
        public int GetInt(int nameID) => (int)m_Sheet.GetFloat(nameID);
        public void SetInteger(string name, int value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetInteger(int nameID, int value) => m_Sheet.Set(nameID, value);
        public int GetInteger(string name) => (int)m_Sheet.GetFloat(Shader.PropertyToID(name));
        public int GetInteger(int nameID) => (int)m_Sheet.GetFloat(nameID);
        public void SetColor(string name, Color value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => m_Sheet.Set(nameID, value);
        public Color GetColor(string name) => m_Sheet.Get<Color>(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => m_Sheet.Get<Color>(nameID);
        public void SetVector(string name, Vector4 value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => m_Sheet.Set(nameID, value);
        public Vector4 GetVector(string name) => m_Sheet.Get<Vector4>(Shader.PropertyToID(name));
        public Vector4 GetVector(int nameID) => m_Sheet.Get<Vector4>(nameID);
        public void SetTexture(string name, Texture value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => m_Sheet.Set(nameID, value);
        public Texture GetTexture(string name) => m_Sheet.Get<Texture>(Shader.PropertyToID(name));
        public Texture GetTexture(int nameID) => m_Sheet.Get<Texture>(nameID);
        public void SetMatrix(string name, Matrix4x4 value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetMatrix(int nameID, Matrix4x4 value) => m_Sheet.Set(nameID, value);
        public Matrix4x4 GetMatrix(string name) => m_Sheet.Get<Matrix4x4>(Shader.PropertyToID(name));
        public Matrix4x4 GetMatrix(int nameID) => m_Sheet.Get<Matrix4x4>(nameID);

        // Texture placement is kept as the "<name>_ST" vector (scale xy, offset zw), as shaders read it.
        private Vector4 GetST(string name) => m_Sheet.Has(Shader.PropertyToID(name + "_ST")) ? m_Sheet.Get<Vector4>(Shader.PropertyToID(name + "_ST")) : new Vector4(1f, 1f, 0f, 0f);
        public void SetTextureOffset(string name, Vector2 value) { var st = GetST(name); m_Sheet.Set(Shader.PropertyToID(name + "_ST"), new Vector4(st.x, st.y, value.x, value.y)); }
        public void SetTextureScale(string name, Vector2 value) { var st = GetST(name); m_Sheet.Set(Shader.PropertyToID(name + "_ST"), new Vector4(value.x, value.y, st.z, st.w)); }
        public Vector2 GetTextureOffset(string name) { var st = GetST(name); return new Vector2(st.z, st.w); }
        public Vector2 GetTextureScale(string name) { var st = GetST(name); return new Vector2(st.x, st.y); }
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertySheet m_Sheet;

        public MaterialPropertyBlock() { m_Sheet = new PropertySheet(this); }

        public bool isEmpty => m_Sheet.IsEmpty;
        public void Clear() => m_Sheet.Clear();

        public bool HasProperty(string name) => m_Sheet.Has(Shader.PropertyToID(name));
        public bool HasProperty(int nameID) => m_Sheet.Has(nameID);
        public void SetFloat(string name, float value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => m_Sheet.Set(nameID, value);
        public float GetFloat(string name) => m_Sheet.GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => m_Sheet.GetFloat(nameID);
        public void SetInt(string name, int value) => m_Sheet.Set(Shader.PropertyToID(name), (float)value);
        public void SetInt(int nameID, int value) => m_Sheet.Set(nameID, (float)value);
        public int GetInt(string name) => (int)m_Sheet.GetFloat(Shader.PropertyToID(name));
        public int GetInt(int nameID) => (int)m_Sheet.GetFloat(nameID);
        public void SetColor(string name, Color value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => m_Sheet.Set(nameID, value);
        public Color GetColor(string name) => m_Sheet.Get<Color>(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => m_Sheet.Get<Color>(nameID);
        public void SetVector(string name, Vector4 value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => m_Sheet.Set(nameID, value);
        public Vector4 GetVector(string name) => m_Sheet.Get<Vector4>(Shader.PropertyToID(name));
        public Vector4 GetVector(int nameID) => m_Sheet.Get<Vector4>(nameID);
        public void SetTexture(string name, Texture value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => m_Sheet.Set(nameID, value);
        public Texture GetTexture(string name) => m_Sheet.Get<Texture>(Shader.PropertyToID(name));
        public Texture GetTexture(int nameID) => m_Sheet.Get<Texture>(nameID);
        public void SetMatrix(string name, Matrix4x4 value) => m_Sheet.Set(Shader.PropertyToID(name), value);
        public void SetMatrix(int nameID, Matrix4x4 value) => m_Sheet.Set(nameID, value);
        public Matrix4x4 GetMatrix(string name) => m_Sheet.Get<Matrix4x4>(Shader.PropertyToID(name));
        public Matrix4x4 GetMatrix(int nameID) => m_Sheet.Get<Matrix4x4>(nameID);
    }
}
