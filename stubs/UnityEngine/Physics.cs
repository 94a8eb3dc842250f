// Stand-in for Unity's physics (PhysX), kept plain: every collider is a world axis-aligned box. Physics holds the
// queries src/ calls (Raycast, OverlapSphere, OverlapBox), gravity, the layer collision matrix and the step the
// frame loop runs after each FixedUpdate: rigidbodies move and are pushed out of solid colliders, then the
// trigger and collision messages are sent. LayerMask, RaycastHit and QueryTriggerInteraction are here too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        /// <summary>The transform of the hit collider's rigidbody, else of the collider.</summary>
        public Transform transform => collider == null ? null : collider.Body != null ? collider.Body.transform : collider.transform;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> unityLayers = new Dictionary<string, int>
            { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
        internal static readonly Dictionary<string, int> hostLayers = new Dictionary<string, int>();
        int mask;

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int m) => new LayerMask { mask = m };

        public static int NameToLayer(string layerName) =>
            unityLayers.TryGetValue(layerName, out int l) || hostLayers.TryGetValue(layerName, out l) ? l : -1;
        /// <summary>Host side: names a layer (as the project's tag manager would), for NameToLayer.</summary>
        public static void SetLayerName(int layer, string layerName) => hostLayers[layerName] = layer;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);   // every layer but "Ignore Raycast"
        const float Skin = 1e-5f;                     // overlaps thinner than this are not pushed out
        const float Touch = 1e-3f;                    // boxes this close still touch (triggers, contacts)
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static List<(Collider, Collider)> triggers = new List<(Collider, Collider)>();
        static List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();

        /// <summary>
        /// Gravity is fixed in this stub, unlike Unity, where Physics.gravity can be set.
        /// </summary>
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
        }

        // ---- queries ----
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d.x == 0 && d.y == 0 && d.z == 0) return false;
            bool found = false;
            foreach (Collider c in Live())
                if (Passes(c, layerMask, queryTriggerInteraction) && Cast(c.bounds, origin, d, out float t, out Vector3 n)
                    && t <= maxDistance && (!found || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t };
                    found = true;
                }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
            => Live().Where(c => Passes(c, -1, QueryTriggerInteraction.UseGlobal) && SqrDistance(c.bounds, position) <= radius * radius).ToArray();

        /// <summary>The orientation is ignored: the box is axis-aligned.</summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            var box = new Bounds(center, Abs(halfExtents) * 2f);
            return Live().Where(c => Passes(c, layerMask, QueryTriggerInteraction.UseGlobal) && c.bounds.Intersects(box)).ToArray();
        }

        // ---- frame loop side ----
        internal static void Reset()
        {
            ignoredLayers.Clear();
            LayerMask.hostLayers.Clear();
            triggers = new List<(Collider, Collider)>();
            contacts = new List<(Collider, Collider)>();
        }

        /// <summary>After each FixedUpdate: moves the rigidbodies, then sends the trigger and collision messages.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Host.AllComponents().OfType<Rigidbody>().ToList())
                if (!body.destroyed && body.gameObject.activeInHierarchy) body.Simulate(Time.fixedDeltaTime);

            List<Collider> live = Live();
            Bounds[] boxes = live.Select(c => c.bounds).ToArray();
            Rigidbody[] owners = live.Select(c => c.Body).ToArray();
            bool[] bodied = live.Select((c, i) => owners[i] != null || c.GetComponent<CharacterController>() != null).ToArray();
            bool[] dynamic = owners.Select(r => r != null && !r.isKinematic).ToArray();
            var nowTriggers = new List<(Collider, Collider)>();
            var nowContacts = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || owners[i] != null && ReferenceEquals(owners[i], owners[j]) || Ignored(a, b)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if ((bodied[i] || bodied[j]) && Touching(boxes[i], boxes[j])) nowTriggers.Add((a, b));
                    }
                    else if ((dynamic[i] || dynamic[j]) && Touching(boxes[i], boxes[j])) nowContacts.Add((a, b));
                }

            List<(Collider, Collider)> oldTriggers = triggers, oldContacts = contacts;
            triggers = nowTriggers;
            contacts = nowContacts;
            Dispatch(oldTriggers, nowTriggers, "OnTrigger", other => other, true);
            // Contacts never send OnCollisionStay here, because stay is false, unlike Unity, which
            // sends OnCollisionStay on each physics step while two colliders keep touching.
            Dispatch(oldContacts, nowContacts, "OnCollision", other => new Collision(other), false);
        }

        /// <summary>Moves `mover` by `motion` in steps no longer than its colliders' half size, pushing the colliders
        /// in `own` out of every solid collider outside the mover's hierarchy; the part of the motion going into a
        /// face is dropped. Returns the pushes made (own collider, other collider, normal of the other's face).</summary>
        internal static List<(Collider own, Collider other, Vector3 normal)> Sweep(Transform mover, List<Collider> own, Vector3 motion)
        {
            var pushes = new List<(Collider, Collider, Vector3)>();
            List<Collider> others = Live().Where(c => !c.isTrigger && !Under(c.transform, mover)).ToList();
            float size = Math.Max(own.Count == 0 ? 1f : own.Min(c => { Vector3 e = c.bounds.extents; return Math.Min(e.x, Math.Min(e.y, e.z)); }), 0.05f);
            int count = (int)Math.Min(100, Math.Max(1, Math.Ceiling(motion.magnitude / size)));
            Vector3 step = motion / count;
            for (int i = 0; i < count; i++)
            {
                mover.position += step;
                foreach (Collider a in own)
                    foreach (Collider b in others)
                    {
                        if (Ignored(a, b) || !Penetration(a.bounds, b.bounds, out Vector3 push)) continue;
                        mover.position += push;
                        Vector3 n = push.normalized;
                        pushes.Add((a, b, n));
                        float into = Vector3.Dot(step, n);
                        if (into < 0) step -= n * into;
                    }
            }
            return pushes;
        }

        /// <summary>Sends the message to the MonoBehaviours of the collider's object (and of its rigidbody's object).</summary>
        static void Tell(Collider self, string message, object arg)
        {
            GameObject go = self.gameObject, bodyObject = self.Body?.gameObject;
            Host.SendAll(go, message, arg);
            if (bodyObject != null && !ReferenceEquals(bodyObject, go)) Host.SendAll(bodyObject, message, arg);
        }

        // ---- helpers ----
        static List<Collider> Live() => Host.AllComponents().OfType<Collider>().Where(c => c.Live).ToList();
        /// <summary>
        /// UseGlobal acts as Collide, which matches Unity's default of Physics.queriesHitTriggers
        /// being true, but this stub has no such setting to turn trigger hits off.
        /// </summary>
        static bool Passes(Collider c, int mask, QueryTriggerInteraction q) =>
            c.gameObject.layer >= 0 && c.gameObject.layer < 32 && (mask & (1 << c.gameObject.layer)) != 0
            && !(c.isTrigger && q == QueryTriggerInteraction.Ignore);
        static bool Ignored(Collider a, Collider b)
        {
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            return ignoredLayers.Count > 0 && ignoredLayers.Contains((Math.Min(la, lb), Math.Max(la, lb)));
        }
        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (ReferenceEquals(t, root)) return true;
            return false;
        }

        static void Dispatch(List<(Collider, Collider)> before, List<(Collider, Collider)> now, string prefix, Func<Collider, object> arg, bool stay)
        {
            var nowSet = new HashSet<(Collider, Collider)>(now, PairComparer.Instance);
            var beforeSet = new HashSet<(Collider, Collider)>(before, PairComparer.Instance);
            foreach (var p in before) if (!nowSet.Contains(p)) Notify(p, prefix + "Exit", arg);
            foreach (var p in now)
                if (!beforeSet.Contains(p)) Notify(p, prefix + "Enter", arg);
                else if (stay) Notify(p, prefix + "Stay", arg);
        }
        static void Notify((Collider a, Collider b) p, string message, Func<Collider, object> arg)
        {
            Tell(p.a, message, arg(p.b));
            Tell(p.b, message, arg(p.a));
        }
        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            internal static readonly PairComparer Instance = new PairComparer();
            public bool Equals((Collider, Collider) x, (Collider, Collider) y) =>
                ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2) || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
            public int GetHashCode((Collider, Collider) p) => RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        static Vector3 Axis(int axis, float length) =>
            axis == 0 ? new Vector3(length, 0f, 0f) : axis == 1 ? new Vector3(0f, length, 0f) : new Vector3(0f, 0f, length);
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        /// <summary>Slab test: distance along the (unit) direction to the box and the normal of the face entered.
        /// False when the box is missed, behind, or contains the origin.</summary>
        static bool Cast(Bounds b, Vector3 o, Vector3 d, out float near, out Vector3 normal)
        {
            near = float.NegativeInfinity;
            normal = Vector3.zero;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = Get(o, i), di = Get(d, i), lo = Get(b.min, i), hi = Get(b.max, i);
                if (Math.Abs(di) < 1e-8f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; normal = Axis(i, di > 0 ? -1f : 1f); }
                far = Math.Min(far, t2);
            }
            return near <= far && near >= 0;
        }

        /// <summary>How to move `a` out of `b` along the shallowest axis (y first on ties); false if they don't overlap.</summary>
        static bool Penetration(Bounds a, Bounds b, out Vector3 push)
        {
            push = Vector3.zero;
            float best = float.PositiveInfinity;
            foreach (int i in new[] { 1, 0, 2 })
            {
                float up = Get(b.max, i) - Get(a.min, i), down = Get(a.max, i) - Get(b.min, i);
                if (up <= Skin || down <= Skin) return false;
                if (Math.Min(up, down) < best) { best = Math.Min(up, down); push = Axis(i, up <= down ? up : -down); }
            }
            return true;
        }

        static bool Touching(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++)
                if (Get(a.min, i) - Touch > Get(b.max, i) || Get(b.min, i) - Touch > Get(a.max, i)) return false;
            return true;
        }

        static float SqrDistance(Bounds b, Vector3 p)
        {
            float sum = 0;
            for (int i = 0; i < 3; i++)
            {
                float v = Get(p, i), d = Math.Max(Get(b.min, i) - v, Math.Max(0f, v - Get(b.max, i)));
                sum += d * d;
            }
            return sum;
        }

        /// <summary>The point of `b`'s face (with the given normal) nearest to `a`'s centre.</summary>
        internal static Vector3 ContactPoint(Bounds a, Bounds b, Vector3 normal)
        {
            Vector3 c = a.center, lo = b.min, hi = b.max;
            var p = new Vector3(Math.Clamp(c.x, lo.x, hi.x), Math.Clamp(c.y, lo.y, hi.y), Math.Clamp(c.z, lo.z, hi.z));
            if (normal.x != 0) p.x = normal.x > 0 ? hi.x : lo.x;
            if (normal.y != 0) p.y = normal.y > 0 ? hi.y : lo.y;
            if (normal.z != 0) p.z = normal.z > 0 ? hi.z : lo.z;
            return p;
        }
    }
}
