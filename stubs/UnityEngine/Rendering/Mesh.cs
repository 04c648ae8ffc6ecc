// Stand-in for UnityEngine.Mesh, MeshFilter, TextMesh, LODGroup, Terrain and CullingGroup (engine): plain data holders; mesh bounds are computed from the vertices; a culling group culls its spheres against its camera each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private int[] m_Triangles = new int[0];

        public Mesh() { }

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set { m_Vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); RecalculateBounds(); } }
        /// <summary>
        /// Indices are stored without being checked against the vertex count. Unity rejects a
        /// triangle array that refers past the vertices; here a bad index only shows up later, as
        /// an IndexOutOfRangeException in RecalculateNormals.
        /// </summary>
        public int[] triangles { get => (int[])m_Triangles.Clone(); set => m_Triangles = (int[])(value ?? new int[0]).Clone(); }
        /// <summary>
        /// These three return the stored array itself and accept any length. Unity returns a copy
        /// and rejects an array whose length differs from the vertex count.
        /// </summary>
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public int vertexCount => m_Vertices.Length;
        public int subMeshCount { get; set; } = 1;

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        /// <summary>
        /// The submesh index is ignored, so every call replaces the single triangle list. Unity
        /// keeps a separate list for each submesh.
        /// </summary>
        public void SetTriangles(int[] tris, int submesh) => triangles = tris;
        public void SetTriangles(List<int> tris, int submesh) => triangles = tris.ToArray();
        public void MarkDynamic() { }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Triangles = new int[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            bounds = default;
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (var v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }

        /// <summary>Each vertex normal is the normalized sum of the face normals around it.</summary>
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        internal void CopyFrom(Mesh other)
        {
            m_Vertices = (Vector3[])other.m_Vertices.Clone();
            m_Triangles = (int[])other.m_Triangles.Clone();
            normals = (Vector3[])other.normals.Clone();
            uv = (Vector2[])other.uv.Clone();
            colors = (Color[])other.colors.Clone();
            bounds = other.bounds;
            subMeshCount = other.subMeshCount;
        }
    }

    public class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private OwnerMark m_InstancedBy;

        public Mesh sharedMesh { get => m_Mesh; set { m_Mesh = value; m_InstancedBy = null; } }

        /// <summary>The mesh, copied for this filter on first access.</summary>
        public Mesh mesh
        {
            get
            {
                if (!OwnerMark.Is(m_InstancedBy, this))
                {
                    var copy = new Mesh();
                    if (m_Mesh != null) { copy.CopyFrom(m_Mesh); copy.name = m_Mesh.name + " Instance"; }
                    m_Mesh = copy;
                    m_InstancedBy = new OwnerMark(this);
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_InstancedBy = new OwnerMark(this); }
        }
    }

    /// <summary>Legacy 3D text: keeps its text (the start prints it).</summary>
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public float fadeTransitionWidth;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
            fadeTransitionWidth = 0f;
        }
    }

    public class LODGroup : Component
    {
        private LOD[] m_Lods = new LOD[0];

        public bool enabled { get; set; } = true;
        public float size { get; set; } = 1f;
        public int lodCount => m_Lods.Length;
        /// <summary>The level forced by ForceLOD, or -1.</summary>
        internal int m_ForcedLod = -1;

        public LOD[] GetLODs() => (LOD[])m_Lods.Clone();
        public void SetLODs(LOD[] lods) => m_Lods = (LOD[])(lods ?? new LOD[0]).Clone();
        public void ForceLOD(int index) => m_ForcedLod = index;
        public void RecalculateBounds()
        {
            Bounds? all = null;
            foreach (var lod in m_Lods)
            {
                if (lod.renderers == null) continue;
                foreach (var r in lod.renderers)
                {
                    if (r == null) continue;
                    Bounds b = r.bounds;
                    if (all.HasValue) { var a = all.Value; a.Encapsulate(b); all = a; } else all = b;
                }
            }
            if (all.HasValue)
            {
                Vector3 s = all.Value.size;
                size = Math.Max(s.x, Math.Max(s.y, s.z));
            }
        }
    }

    /// <summary>Flat terrain: the ground is at the terrain object's height.</summary>
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain => Object.FindObjectOfType<Terrain>();
        /// <summary>
        /// This gives 0 for every position, ignoring both the argument and the terrain's own
        /// position. Unity samples the heightmap and returns the height relative to the terrain's
        /// position.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) => 0f;
    }

    public struct BoundingSphere
    {
        public Vector3 position;
        public float radius;

        public BoundingSphere(Vector3 pos, float rad) { position = pos; radius = rad; }
        public BoundingSphere(Vector4 packedSphere) { position = new Vector3(packedSphere.x, packedSphere.y, packedSphere.z); radius = packedSphere.w; }
    }

    public struct CullingGroupEvent
    {
        public int index { get; internal set; }
        public bool isVisible { get; internal set; }
        public bool wasVisible { get; internal set; }
        public int currentDistance { get; internal set; }
        public int previousDistance { get; internal set; }
        public bool hasBecomeVisible => isVisible && !wasVisible;
        public bool hasBecomeInvisible => !isVisible && wasVisible;
    }

    /// <summary>Culls its spheres against the target camera's view volume (a sphere counts as visible when it
    /// reaches into it) and puts each in a distance band (how many of the bounding distances its surface is at or
    /// beyond from the reference point; band 0 without distances). Each frame, before the Updates, a sphere
    /// whose visibility or band changed raises onStateChanged.</summary>
    public class CullingGroup : IDisposable
    {
        public delegate void StateChanged(CullingGroupEvent sphere);

        private static readonly List<CullingGroup> s_Live = new List<CullingGroup>();
        private BoundingSphere[] m_Spheres = new BoundingSphere[0];
        private bool[] m_Visible = new bool[0];
        private int[] m_Band = new int[0];

        public CullingGroup() { s_Live.Add(this); }

        public StateChanged onStateChanged { get; set; }
        public Camera targetCamera { get; set; }
        public bool enabled { get; set; } = true;
        public int boundingSphereCount { get; private set; }
        public float[] boundingDistances { get; private set; } = new float[0];
        public Vector3 distanceReferencePoint { get; private set; }

        public void SetBoundingSpheres(BoundingSphere[] array)
        {
            // Moved spheres keep their last state, so the next evaluation reports what changed.
            int known = m_Visible.Length;
            m_Spheres = array ?? new BoundingSphere[0];
            boundingSphereCount = m_Spheres.Length;
            Array.Resize(ref m_Visible, m_Spheres.Length);
            Array.Resize(ref m_Band, m_Spheres.Length);
            for (int i = known; i < m_Spheres.Length; i++) { m_Visible[i] = IsVisible(i); m_Band[i] = GetDistance(i); }
        }
        public void SetBoundingSphereCount(int count) => boundingSphereCount = Math.Min(count, m_Spheres.Length);
        public void SetBoundingDistances(float[] distances) => boundingDistances = distances ?? new float[0];
        public void SetDistanceReferencePoint(Vector3 point) => distanceReferencePoint = point;
        public void SetDistanceReferencePoint(Transform transform) => distanceReferencePoint = transform != null ? transform.position : Vector3.zero;

        public bool IsVisible(int index)
        {
            BoundingSphere s = m_Spheres[index];
            Camera cam = targetCamera;
            if (cam == null) return true;
            Vector3 v = cam.worldToCameraMatrix.MultiplyPoint(s.position);
            float depth = -v.z;
            if (depth + s.radius < cam.nearClipPlane || depth - s.radius > cam.farClipPlane) return false;
            float halfHeight = cam.orthographic ? cam.orthographicSize : Mathf.Max(depth, 0f) * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            return Mathf.Abs(v.x) <= halfHeight * cam.aspect + s.radius && Mathf.Abs(v.y) <= halfHeight + s.radius;
        }

        public int GetDistance(int index)
        {
            BoundingSphere s = m_Spheres[index];
            float distance = Vector3.Distance(s.position, distanceReferencePoint) - s.radius;
            int band = 0;
            while (band < boundingDistances.Length && distance >= boundingDistances[band]) band++;
            return band;
        }

        public void Dispose() { onStateChanged = null; m_Spheres = new BoundingSphere[0]; boundingSphereCount = 0; s_Live.Remove(this); }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void HookFrames() => EngineLoop.BeforeUpdate += Evaluate;

        private static void Evaluate()
        {
            foreach (CullingGroup group in s_Live.ToArray())
            {
                if (!group.enabled) continue;
                for (int i = 0; i < group.boundingSphereCount; i++)
                {
                    bool visible = group.IsVisible(i);
                    int band = group.GetDistance(i);
                    if (visible == group.m_Visible[i] && band == group.m_Band[i]) continue;
                    var e = new CullingGroupEvent { index = i, isVisible = visible, wasVisible = group.m_Visible[i], currentDistance = band, previousDistance = group.m_Band[i] };
                    group.m_Visible[i] = visible;
                    group.m_Band[i] = band;
                    group.onStateChanged?.Invoke(e);
                }
            }
        }
    }
}
