// Stand-in for the engine's physics step messages: after each fixed step, sends OnTrigger*/OnCollision* Enter, Stay and Exit from bounds overlaps.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ContactMessages
    {
        private struct Pair
        {
            public Collider a, b;
            public bool trigger;
        }

        private static readonly Dictionary<(int, int), Pair> s_Current = new Dictionary<(int, int), Pair>();

        [ModuleInitializer]
        internal static void Register() => EngineLoop.AfterFixedStep += Step;

        /// <summary>A collider takes part in contacts when it or a parent holds a Rigidbody or a CharacterController.</summary>
        private static bool HasBody(Collider c) => c is CharacterController || c.attachedRigidbody != null || c.GetComponentInParent<CharacterController>() != null;

        private static bool IsDynamic(Collider c)
        {
            var rb = c.attachedRigidbody;
            return rb != null && !rb.isKinematic;
        }

        private static void Step()
        {
            var colliders = Physics.ActiveColliders();
            var bodies = new List<bool>();
            foreach (var c in colliders) bodies.Add(HasBody(c));
            var next = new Dictionary<(int, int), Pair>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                Bounds ba = a.bounds;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    if (!bodies[i] && !bodies[j]) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !IsDynamic(a) && !IsDynamic(b)) continue;
                    var ra = a.attachedRigidbody;
                    if (ra != null && ra == b.attachedRigidbody) continue;
                    if (Physics.Ignored(a, b) || !ba.Intersects(b.bounds)) continue;
                    next[Physics.PairKey(a, b)] = new Pair { a = a, b = b, trigger = trigger };
                }
            }

            var stays = new List<Pair>();
            var enters = new List<Pair>();
            var exits = new List<Pair>();
            foreach (var kv in next)
            {
                if (s_Current.TryGetValue(kv.Key, out Pair old) && old.trigger == kv.Value.trigger) stays.Add(kv.Value);
                else enters.Add(kv.Value);
            }
            foreach (var kv in s_Current)
            {
                if (!next.TryGetValue(kv.Key, out Pair now) || now.trigger != kv.Value.trigger) exits.Add(kv.Value);
            }
            s_Current.Clear();
            foreach (var kv in next) s_Current[kv.Key] = kv.Value;

            foreach (var p in exits) Send(p, p.trigger ? "OnTriggerExit" : "OnCollisionExit");
            foreach (var p in enters) Send(p, p.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
            foreach (var p in stays) Send(p, p.trigger ? "OnTriggerStay" : "OnCollisionStay");
        }

        private static void Send(Pair p, string message)
        {
            SendTo(p.a, p.b, p.trigger, message);
            SendTo(p.b, p.a, p.trigger, message);
        }

        /// <summary>Sends the message about other to self's GameObject and, when they differ, to its Rigidbody's GameObject; a destroyed self gets nothing.</summary>
        private static void SendTo(Collider self, Collider other, bool trigger, string message)
        {
            if (!self || self.gameObject == null) return;
            object arg = trigger ? other : (object)MakeCollision(self, other);
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var rb = self.attachedRigidbody;
            if (rb != null && self && rb.gameObject != self.gameObject)
            {
                rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static Collision MakeCollision(Collider self, Collider other)
        {
            Bounds mine = self.bounds;
            Vector3 point = other.bounds.ClosestPoint(mine.center);
            Vector3 normal = mine.center - point;
            normal = normal.sqrMagnitude > 1e-10f ? normal.normalized : Vector3.up;
            var rs = self.attachedRigidbody;
            var ro = other.attachedRigidbody;
            Vector3 rel = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero);
            var contact = new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other };
            // Unity fills a collision with the solver's contact points. This one has a single
            // contact, at the point of the other's bounds nearest this bounds' centre, with
            // separation left at zero.
            return new Collision { collider = other, relativeVelocity = rel, m_Contacts = new[] { contact } };
        }
    }
}
