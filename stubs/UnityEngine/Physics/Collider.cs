// Stand-in for UnityEngine.Collider and its shapes (engine): no dynamics; each collider is its world-space bounds.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        internal override bool IsSelfEnabled => m_Enabled;
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody>(true) : null;

        /// <summary>World-space axis-aligned box of the shape, from the transform's position, rotation and lossy scale.</summary>
        public Bounds bounds
        {
            get
            {
                if (transform == null) return new Bounds(Vector3.zero, Vector3.zero);
                GetLocalBox(out Vector3 c, out Vector3 s);
                return TransformBox(transform, c, s);
            }
        }

        /// <summary>The shape as a local-space box (center, size).</summary>
        internal virtual void GetLocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

        internal static Bounds TransformBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            Vector3 min = Vector3.positiveInfinity, max = Vector3.negativeInfinity;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                Vector3 w = t.TransformPoint(center + corner);
                min = Vector3.Min(min, w);
                max = Vector3.Max(max, w);
            }
            var b = new Bounds();
            b.SetMinMax(min, max);
            return b;
        }

        internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));

        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        /// <summary>
        /// For a rotated box, sphere or capsule, this gives the nearest point on the axis-aligned
        /// world bounds, while Unity gives the nearest point on the shape itself.
        /// </summary>
        public virtual Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return Physics.CastAgainst(this, ray.origin, ray.direction, 0f, maxDistance, false, out hitInfo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override void GetLocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void GetLocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (radius * 2f); }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = radius * MaxAbs(transform.lossyScale);
            Vector3 d = position - c;
            return d.magnitude <= r ? position : c + d.normalized * r;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>The capsule's axis: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;

        internal override void GetLocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * (radius * 2f);
            s[direction] = Math.Max(height, radius * 2f);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        internal override void GetLocalBox(out Vector3 c, out Vector3 s)
        {
            if (sharedMesh != null) { c = sharedMesh.bounds.center; s = sharedMesh.bounds.size; }
            else { c = Vector3.zero; s = Vector3.one; }
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

    /// <summary>Move moves the transform; isGrounded is set when a downward move ends on top of another collider.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float skinWidth { get; set; } = 0.08f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override void GetLocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f);
        }

        /// <summary>
        /// Unity's Move stops and slides the controller against colliders and reports which sides
        /// it touched. Here the transform moves by the whole motion with no collision, and the
        /// result is always CollisionFlags.None. isGrounded comes only from the bounds test in
        /// IsOnGround.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            isGrounded = motion.y <= 0f && IsOnGround();
            return CollisionFlags.None;
        }

        private bool IsOnGround()
        {
            Bounds me = bounds;
            float bottom = me.min.y;
            foreach (var c in Physics.ActiveColliders())
            {
                if (c == this || c.isTrigger || c.transform.IsChildOf(transform)) continue;
                Bounds b = c.bounds;
                if (b.max.x < me.min.x || b.min.x > me.max.x || b.max.z < me.min.z || b.min.z > me.max.z) continue;
                if (bottom <= b.max.y + skinWidth && me.center.y >= b.center.y) return true;
            }
            return false;
        }
    }
}
