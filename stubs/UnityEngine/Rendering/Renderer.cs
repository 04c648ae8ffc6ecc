// Stand-in for UnityEngine.Renderer and its kinds (engine): draws nothing; keeps materials (instanced on first .material access), property blocks and settings; bounds come from the mesh, sprite or line.
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
}

namespace UnityEngine
{
    /// <summary>Marks which object a piece of state belongs to; a field-by-field copy (Instantiate) shares the mark, so it can tell the state is not its own yet.</summary>
    internal sealed class OwnerMark
    {
        private readonly object m_Of;
        public OwnerMark(object of) { m_Of = of; }
        public static bool Is(OwnerMark mark, object owner) => mark != null && ReferenceEquals(mark.m_Of, owner);
    }

    public class Renderer : Component
    {
        internal bool m_Enabled = true;
        private Material[] m_Materials;
        private bool[] m_Instanced;
        private OwnerMark m_SlotsMark;
        private PropertySheet m_OwnBlock;

        private PropertySheet m_Block => m_OwnBlock = (m_OwnBlock ?? new PropertySheet(this)).For(this);

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        internal override bool IsSelfEnabled => m_Enabled;
        /// <summary>
        /// This checks only the enabled flag and the object's active state. Unity reports whether
        /// any camera currently sees the renderer.
        /// </summary>
        public bool isVisible => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public uint renderingLayerMask { get; set; } = 1;

        /// <summary>A renderer placed in a scene always holds at least one material; a blank one stands in until one is set.</summary>
        private Material[] Slots
        {
            get
            {
                if (m_Materials == null) SetShared(new[] { new Material((Shader)null) { name = "Default-Material" } });
                // A copy made by Instantiate shares the original's materials as its own shared ones.
                if (!OwnerMark.Is(m_SlotsMark, this)) { m_Instanced = new bool[m_Materials.Length]; m_SlotsMark = new OwnerMark(this); }
                return m_Materials;
            }
        }

        private void SetShared(Material[] value)
        {
            m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
            m_Instanced = new bool[m_Materials.Length];
            m_SlotsMark = new OwnerMark(this);
        }

        public Material sharedMaterial
        {
            get { var s = Slots; return s.Length > 0 ? s[0] : null; }
            set
            {
                var s = Slots;
                if (s.Length == 0) SetShared(new[] { value });
                else { s[0] = value; m_Instanced[0] = false; }
            }
        }

        public Material[] sharedMaterials { get => (Material[])Slots.Clone(); set => SetShared(value); }

        /// <summary>The first material, copied for this renderer on first access.</summary>
        public Material material
        {
            get { var s = Slots; if (s.Length == 0) return null; Instance(0); return s[0]; }
            set { sharedMaterial = value; if (m_Instanced.Length > 0) m_Instanced[0] = true; }
        }

        public Material[] materials
        {
            get
            {
                var s = Slots;
                for (int i = 0; i < s.Length; i++) Instance(i);
                return (Material[])s.Clone();
            }
            set { SetShared(value); for (int i = 0; i < m_Instanced.Length; i++) m_Instanced[i] = true; }
        }

        private void Instance(int i)
        {
            if (m_Instanced[i] || m_Materials[i] == null) return;
            var copy = new Material(m_Materials[i]);
            copy.name = m_Materials[i].name + " (Instance)";
            m_Materials[i] = copy;
            m_Instanced[i] = true;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) => m_Block.CopyFrom(properties?.m_Sheet);
        /// <summary>
        /// The material index is ignored, so a block set for one material replaces the
        /// renderer-wide block. The matching GetPropertyBlock overload likewise reads that single
        /// block. Unity keeps a separate block for each material index.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => SetPropertyBlock(properties);
        public void GetPropertyBlock(MaterialPropertyBlock dest) => dest.m_Sheet.CopyFrom(m_Block);
        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex) => GetPropertyBlock(dest);
        public bool HasPropertyBlock() => !m_Block.IsEmpty;

        /// <summary>World-space bounds of what this renderer draws (a unit box when it has nothing to draw from).</summary>
        public Bounds bounds => transform == null ? new Bounds(Vector3.zero, Vector3.zero) : WorldBounds();

        internal virtual Bounds WorldBounds()
        {
            Bounds local = localBounds;
            return Collider.TransformBox(transform, local.center, local.size);
        }

        public virtual Bounds localBounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                if (filter != null && filter.sharedMesh != null) return filter.sharedMesh.bounds;
                return new Bounds(Vector3.zero, Vector3.one);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        private Bounds? m_LocalBounds;

        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];

        /// <summary>
        /// This is read-only here, while Unity lets a script set these bounds. m_LocalBounds is
        /// never assigned, so this gives the mesh's bounds or a unit box.
        /// </summary>
        public override Bounds localBounds
        {
            get => m_LocalBounds ?? (sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one));
        }

        /// <summary>
        /// This copies the shared mesh unchanged. Unity bakes the current skinned pose.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null || sharedMesh == null) return;
            mesh.CopyFrom(sharedMesh);
        }
    }

    /// <summary>Keeps its points; bounds enclose them.</summary>
    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[2] { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get => m_Positions.Length;
            set
            {
                var next = new Vector3[value < 0 ? 0 : value];
                System.Array.Copy(m_Positions, next, System.Math.Min(next.Length, m_Positions.Length));
                m_Positions = next;
            }
        }

        /// <summary>An index out of range is ignored (the engine only logs it).</summary>
        public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < m_Positions.Length) m_Positions[index] = position; }
        public Vector3 GetPosition(int index) => index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero;
        public void SetPositions(Vector3[] positions) { positionCount = positions.Length; positions.CopyTo(m_Positions, 0); }
        public int GetPositions(Vector3[] positions)
        {
            int n = System.Math.Min(positions.Length, m_Positions.Length);
            System.Array.Copy(m_Positions, positions, n);
            return n;
        }

        /// <summary>
        /// The bounds enclose only the points, with no allowance for line width. Unity's line
        /// bounds include the width.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            if (!useWorldSpace) return base.WorldBounds();
            if (m_Positions.Length == 0) return new Bounds(transform.position, Vector3.zero);
            var b = new Bounds(m_Positions[0], Vector3.zero);
            foreach (var p in m_Positions) b.Encapsulate(p);
            return b;
        }

        public override Bounds localBounds
        {
            get
            {
                if (m_Positions.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                var b = new Bounds(m_Positions[0], Vector3.zero);
                foreach (var p in m_Positions) b.Encapsulate(p);
                return b;
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        public override Bounds localBounds => sprite != null ? sprite.bounds : new Bounds(Vector3.zero, Vector3.zero);
    }
}
