// Stand-in for UnityEngine.Physics, RaycastHit, Collision and ContactPoint (engine): queries test the world bounds of enabled colliders on active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Vector2 textureCoord { get; set; }
        public Collider collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
        public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float separation { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    /// <summary>What a collision message receives: the other collider and one contact at the nearest point of their bounds.</summary>
    public class Collision
    {
        internal ContactPoint[] m_Contacts;

        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 relativeVelocity { get; internal set; }
        /// <summary>
        /// Nothing here sets impulse, so it stays zero, where Unity reports the impulse the solver
        /// applied.
        /// </summary>
        public Vector3 impulse { get; internal set; }
        public ContactPoint[] contacts => m_Contacts;
        public int contactCount => m_Contacts.Length;
        public ContactPoint GetContact(int index) => m_Contacts[index];
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static float defaultContactOffset { get; set; } = 0.01f;
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool autoSyncTransforms { get; set; }
        /// <summary>
        /// This does nothing, since queries read the transforms directly. Unity pushes pending
        /// transform changes into the physics scene here.
        /// </summary>
        public static void SyncTransforms() { }

        private static readonly HashSet<(int, int)> s_IgnoredPairs = new HashSet<(int, int)>();
        private static readonly bool[,] s_IgnoredLayers = new bool[32, 32];

        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            var key = PairKey(collider1, collider2);
            if (ignore) s_IgnoredPairs.Add(key); else s_IgnoredPairs.Remove(key);
        }
        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { s_IgnoredLayers[layer1, layer2] = ignore; s_IgnoredLayers[layer2, layer1] = ignore; }

        internal static (int, int) PairKey(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        internal static bool Ignored(Collider a, Collider b) =>
            s_IgnoredLayers[a.gameObject.layer & 31, b.gameObject.layer & 31] || s_IgnoredPairs.Contains(PairKey(a, b));

        /// <summary>Enabled colliders on active, live objects.</summary>
        internal static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c && c.m_Enabled && c.gameObject.activeInHierarchy) list.Add(c);
            }
            return list;
        }

        private static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var c in ActiveColliders())
            {
                if ((layerMask & (1 << (c.gameObject.layer & 31))) == 0) continue;
                if (c.isTrigger && !triggers) continue;
                yield return c;
            }
        }

        /// <summary>Casts a ray (radius 0) or sphere against one collider's bounds; a start inside counts only when includeStartOverlap.</summary>
        internal static bool CastAgainst(Collider c, Vector3 origin, Vector3 direction, float radius, float maxDistance, bool includeStartOverlap, out RaycastHit hit)
        {
            hit = default;
            float len = direction.magnitude;
            if (len < 1e-8f) return false;
            Vector3 dir = direction / len;
            Bounds b = c.bounds;
            Bounds grown = b;
            grown.Expand(radius * 2f);
            if (grown.Contains(origin))
            {
                if (!includeStartOverlap) return false;
                // For a sweep that starts overlapping, Unity gives the zero vector as the hit
                // point. This stub gives the nearest point on the bounds instead; distance 0 and
                // the normal opposite the sweep match Unity.
                hit = new RaycastHit { m_Collider = c, point = b.ClosestPoint(origin), normal = -dir, distance = 0f };
                return true;
            }
            if (!IntersectBox(grown.min, grown.max, origin, dir, out float t, out Vector3 n) || t > maxDistance) return false;
            Vector3 at = origin + dir * t;
            // Growing the box by the radius on every side gives square corners. A sphere can
            // therefore register a hit near an edge sooner than in Unity's rounded sweep.
            hit = new RaycastHit { m_Collider = c, point = radius > 0f ? b.ClosestPoint(at) : at, normal = n, distance = t };
            return true;
        }

        private static bool IntersectBox(Vector3 min, Vector3 max, Vector3 o, Vector3 d, out float tHit, out Vector3 normal)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = 0;
            float sign = 0f;
            tHit = 0f;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax || tMax < 0f) return false;
            }
            if (tMin < 0f) return false;
            tHit = tMin;
            normal[axis] = sign;
            return true;
        }

        private static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q, bool includeStartOverlap)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Candidates(layerMask, q))
            {
                if (CastAgainst(c, origin, direction, radius, maxDistance, includeStartOverlap, out RaycastHit h)) hits.Add(h);
            }
            // Unity makes no promise about the order of RaycastAll and sphere-cast-all results.
            // Here they are always sorted nearest first, so code that works in this stub may rely
            // on an order Unity does not give.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        private static bool CastFirst(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q, out RaycastHit hit)
        {
            var hits = CastAll(origin, direction, radius, maxDistance, layerMask, q, false);
            hit = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        private static int Fill(List<RaycastHit> hits, RaycastHit[] results)
        {
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = hits[i];
            return n;
        }

        // Raycast
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            CastFirst(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            CastFirst(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            CastAll(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, false).ToArray();

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Fill(CastAll(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, false), results);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 d = end - start;
            return CastFirst(start, d, 0f, d.magnitude, layerMask, queryTriggerInteraction, out hitInfo);
        }

        // Sphere casts
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            CastFirst(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            CastAll(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction, true).ToArray();
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, queryTriggerInteraction);

        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Fill(CastAll(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction, true), results);

        // Overlaps
        private static List<Collider> OverlapList(Vector3 position, float radius, int layerMask, QueryTriggerInteraction q)
        {
            var list = new List<Collider>();
            float r2 = radius * radius;
            foreach (var c in Candidates(layerMask, q))
            {
                if ((c.bounds.ClosestPoint(position) - position).sqrMagnitude <= r2) list.Add(c);
            }
            return list;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            OverlapList(position, radius, layerMask, queryTriggerInteraction).ToArray();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var list = OverlapList(position, radius, layerMask, queryTriggerInteraction);
            int n = Math.Min(list.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = list[i];
            return n;
        }
    }
}
