// Stand-in for Unity's Physics2D (engine is absent): shape queries and, each fixed step, trigger contacts by shape overlap.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        // The project's Physics2D setting (assets absent): off, so a ray cast from inside its shooter (LaserBullet) finds what lies ahead.
        public static bool queriesStartInColliders { get; set; } = false;
        public static bool callbacksOnDisable { get; set; } = true;
        internal static readonly int[] s_ignore = new int[32];

        // The project's layers and 2D collision matrix (settings absent). BulletSpawner sets the bullet layers 13-16 itself;
        // the prefabs use 8 Player, 9 Enemy, 10 Item, 11 ItemHole (the player's item collector), 12 Sensor (NearSensor).
        static readonly int[][] s_collide = { new[] { 8, 9 }, new[] { 8, 13 }, new[] { 8, 15 }, new[] { 9, 14 }, new[] { 9, 16 }, new[] { 10, 11 }, new[] { 12, 8 },
            new[] { 13, 14 }, new[] { 13, 16 }, new[] { 14, 15 } };
        static Physics2D() { ProjectLayers(); }
        internal static void ProjectLayers()
        {
            for (int a = 8; a <= 16; a++) for (int b = 8; b <= 16; b++) IgnoreLayerCollision(a, b, true);
            foreach (var p in s_collide) IgnoreLayerCollision(p[0], p[1], false);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { s_ignore[layer1] |= 1 << layer2; s_ignore[layer2] |= 1 << layer1; }
            else { s_ignore[layer1] &= ~(1 << layer2); s_ignore[layer2] &= ~(1 << layer1); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (s_ignore[layer1] & (1 << layer2)) != 0;

        static bool Accept(Collider2D c, int layerMask, float minDepth, float maxDepth)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (c.isTrigger && !queriesHitTriggers) return false;
            float z = c.transform.position.z;
            return z >= minDepth && z <= maxDepth;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, Mathf.Infinity);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => Raycast(origin, direction, distance, layerMask, Mathf.NegativeInfinity, Mathf.Infinity);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth) => Raycast(origin, direction, distance, layerMask, minDepth, Mathf.Infinity);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
        {
            var all = RaycastAll(origin, direction, distance, layerMask, minDepth, maxDepth);
            return all.Length > 0 ? all[0] : default(RaycastHit2D);
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) return hits.ToArray();
            foreach (var c in PhysicsWorld.ActiveColliders2D())
            {
                if (!Accept(c, layerMask, minDepth, maxDepth)) continue;
                if (PhysicsWorld.RayShape(origin, dir, distance, PhysicsWorld.Shape(c), out float t, out Vector2 n))
                {
                    if (t == 0f && !queriesStartInColliders) continue;
                    hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t, normal = n, fraction = float.IsInfinity(distance) ? 0f : t / distance, centroid = origin + dir * t });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static Collider2D[] Overlapping(Shape2D s, int layerMask, float minDepth, float maxDepth) =>
            PhysicsWorld.ActiveColliders2D().Where(c => Accept(c, layerMask, minDepth, maxDepth) && PhysicsWorld.Overlaps(PhysicsWorld.Shape(c), s)).ToArray();
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) => Overlapping(Shape2D.Circle(point, 0f), layerMask, minDepth, maxDepth).FirstOrDefault();
        /// <summary>
        /// Overlap is computed from the shapes at call time, ignoring layers and bodies, whereas
        /// Unity answers from the contacts found in its last physics step.
        /// </summary>
        public static bool IsTouching(Collider2D a, Collider2D b) => PhysicsWorld.IsTouching(a, b);
    }
}

namespace UnityEngine.StandIn
{
    // Live instances of a stand-in component type (registered by their constructors), so per-step scans skip the rest of the world.
    internal static class Registry<T> where T : Component
    {
        static readonly List<T> s_all = new List<T>();
        internal static void Add(T c) { s_all.Add(c); PhysicsWorld.Hook(); }
        internal static void Clear() => s_all.Clear();
        // Scene components on active GameObjects (prefab assets excluded); destroyed ones are dropped.
        internal static List<T> Live()
        {
            s_all.RemoveAll(c => c == null);
            var res = new List<T>(s_all.Count);
            foreach (var c in s_all)
            {
                var go = c.gameObject;
                if (go != null && go.m_scene != World.AssetScene && go.activeInHierarchy) res.Add(c);
            }
            return res;
        }
    }

    // A world shape: closed convex polygon, open chain (edge), or circle (one point); all with a skin radius.
    internal sealed class Shape2D
    {
        public Vector2[] pts; public bool closed; public float radius; public Vector2 min, max;
        public static Shape2D Poly(Vector2[] p, bool closed, float r) => Make(p, closed, r);
        public static Shape2D Circle(Vector2 c, float r) => Make(new[] { c }, false, r);
        static Shape2D Make(Vector2[] p, bool closed, float r)
        {
            var s = new Shape2D { pts = p, closed = closed, radius = r, min = p[0], max = p[0] };
            foreach (var v in p) { s.min = Vector2.Min(s.min, v); s.max = Vector2.Max(s.max, v); }
            s.min -= new Vector2(r, r); s.max += new Vector2(r, r);
            return s;
        }
    }

    /// The 2D (and 3D) contact loop run on each Engine.FixedStep, and the shape maths behind the queries.
    public static partial class PhysicsWorld
    {
        static Dictionary<long, (Collider2D a, Collider2D b)> s_contacts = new Dictionary<long, (Collider2D, Collider2D)>();

        // Idempotent, so it survives an Engine.Reset that drops subscribers.
        internal static void Hook()
        {
            Engine.FixedStep -= Step; Engine.FixedStep += Step;
            Engine.ResetState -= OnReset; Engine.ResetState += OnReset;
        }

        static void OnReset()
        {
            s_contacts.Clear(); s_contacts3D.Clear();
            Registry<Collider2D>.Clear(); Registry<Rigidbody2D>.Clear(); Registry<Collider>.Clear(); Registry<Rigidbody>.Clear(); Registry<Camera>.Clear();
            Array.Clear(Physics2D.s_ignore, 0, 32);
            Physics2D.ProjectLayers();
            Physics2D.gravity = new Vector2(0f, -9.81f);
            Physics2D.queriesHitTriggers = true; Physics2D.queriesStartInColliders = false; Physics2D.callbacksOnDisable = true;
            Screen.orientation = ScreenOrientation.Portrait; Screen.sleepTimeout = SleepTimeout.SystemSetting;   // screen settings the game sets
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
        }

        internal static long Key(Object a, Object b) { int x = a.GetInstanceID(), y = b.GetInstanceID(); if (x > y) { int t = x; x = y; y = t; } return ((long)x << 32) ^ (uint)y; }

        static bool Live(Behaviour c) => c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
        internal static IEnumerable<Collider2D> ActiveColliders2D() => Registry<Collider2D>.Live().Where(Live);
        internal static Shape2D Shape(Collider2D c) => c.WorldShape();

        internal static bool IsTouching(Collider2D a, Collider2D b) => Live(a) && Live(b) && Overlaps(Shape(a), Shape(b));

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var rb in Registry<Rigidbody2D>.Live()) rb.Step(dt);
            foreach (var rb in Registry<Rigidbody>.Live()) rb.Step(dt);
            Step2D();
            Step3D();
        }

        static void Step2D()
        {
            var cols = ActiveColliders2D().Select(c => (c, s: Shape(c))).OrderBy(e => e.s.min.x).ToList();
            var now = new Dictionary<long, (Collider2D a, Collider2D b)>();
            // Sweep along x, then test shapes.
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count && cols[j].s.min.x <= cols[i].s.max.x; j++)
                {
                    var (a, sa) = cols[i]; var (b, sb) = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;   // the game listens for trigger messages only
                    if (a.gameObject == b.gameObject) continue;
                    if (sa.max.y < sb.min.y || sb.max.y < sa.min.y) continue;
                    if (Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    long k = Key(a, b);
                    // Only pairs sharing one body are skipped here. In Unity, two colliders with
                    // no Rigidbody2D between them never make contact, but here such pairs still
                    // get trigger messages.
                    var ra = a.attachedRigidbody; if (ra != null && ra == b.attachedRigidbody) continue;
                    if (!Overlaps(sa, sb)) continue;
                    now[k] = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                }
            var before = s_contacts;
            s_contacts = now;
            foreach (var kv in now)
            {
                var (a, b) = kv.Value;
                if (!Live(a) || !Live(b)) continue;   // switched off by an earlier message this step
                string msg = before.ContainsKey(kv.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Deliver(a, b, msg); Deliver(b, a, msg);
            }
            foreach (var kv in before)
            {
                if (now.ContainsKey(kv.Key)) continue;
                var (a, b) = kv.Value;
                if (!Physics2D.callbacksOnDisable && (!Live(a) || !Live(b))) continue;
                Deliver(a, b, "OnTriggerExit2D"); Deliver(b, a, "OnTriggerExit2D");
            }
        }

        // Unity sends a contact message to the collider's GameObject and to its Rigidbody's GameObject when that is another one.
        static void Deliver(Component self, Component other, string msg)
        {
            if (self == null || ReferenceEquals(other, null)) return;   // a destroyed other still gets its exit reported
            var go = self.gameObject;
            if (go != null && go.activeInHierarchy) go.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
            Component rb = self is Collider2D c2 ? (Component)c2.attachedRigidbody : self is Collider c3 ? c3.attachedRigidbody : null;
            if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
        }

        // ---- 2D shape maths ----
        static bool Inside(Shape2D poly, Vector2 p)
        {
            if (!poly.closed || poly.pts.Length < 3) return false;
            bool inside = false; var v = poly.pts;
            for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
                if ((v[i].y > p.y) != (v[j].y > p.y) && p.x < (v[j].x - v[i].x) * (p.y - v[i].y) / (v[j].y - v[i].y) + v[i].x) inside = !inside;
            return inside;
        }
        static IEnumerable<(Vector2, Vector2)> Segments(Shape2D s)
        {
            var v = s.pts;
            if (v.Length == 1) { yield return (v[0], v[0]); yield break; }
            for (int i = 0; i + 1 < v.Length; i++) yield return (v[i], v[i + 1]);
            if (s.closed && v.Length > 2) yield return (v[v.Length - 1], v[0]);
        }
        static float PointSegDist(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a; float l = ab.sqrMagnitude;
            float t = l > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / l) : 0f;
            return (p - (a + ab * t)).magnitude;
        }
        static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;
        static bool SegsCross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
        {
            Vector2 r = p2 - p1, s = q2 - q1; float d = Cross(r, s);
            if (Math.Abs(d) < 1e-12f) return false;
            float t = Cross(q1 - p1, s) / d, u = Cross(q1 - p1, r) / d;
            return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
        }
        static float SegSegDist(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2)
        {
            if (SegsCross(a1, a2, b1, b2)) return 0f;
            return Math.Min(Math.Min(PointSegDist(a1, b1, b2), PointSegDist(a2, b1, b2)), Math.Min(PointSegDist(b1, a1, a2), PointSegDist(b2, a1, a2)));
        }
        internal static bool Overlaps(Shape2D a, Shape2D b)
        {
            if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) return false;
            if (Inside(a, b.pts[0]) || Inside(b, a.pts[0])) return true;
            float r = a.radius + b.radius;
            foreach (var (a1, a2) in Segments(a))
                foreach (var (b1, b2) in Segments(b))
                    if (SegSegDist(a1, a2, b1, b2) <= r) return true;
            return false;
        }

        // Nearest hit of a ray (unit dir) with a shape within maxDist; a ray that starts inside a closed shape hits at 0.
        internal static bool RayShape(Vector2 o, Vector2 dir, float maxDist, Shape2D s, out float dist, out Vector2 normal)
        {
            dist = float.PositiveInfinity; normal = -dir;
            if (Inside(s, o)) { dist = 0f; return true; }
            if (s.pts.Length == 1)
            {
                Vector2 c = s.pts[0], m = o - c; float r = s.radius;
                float bq = Vector2.Dot(m, dir), cq = m.sqrMagnitude - r * r;
                if (cq <= 0f) { dist = 0f; return true; }
                if (bq > 0f) return false;
                float disc = bq * bq - cq; if (disc < 0f) return false;
                float t = -bq - (float)Math.Sqrt(disc);
                if (t > maxDist) return false;
                dist = t; normal = ((o + dir * t) - c).normalized; return true;
            }
            float reach = float.IsInfinity(maxDist) ? 1e6f : maxDist;
            Vector2 e = o + dir * reach;
            foreach (var (p, q) in Segments(s))
            {
                Vector2 rr = e - o, ss = q - p; float d = Cross(rr, ss);
                if (Math.Abs(d) < 1e-12f) continue;
                float t = Cross(p - o, ss) / d, u = Cross(p - o, rr) / d;
                if (t < 0f || t > 1f || u < 0f || u > 1f) continue;
                float hd = t * reach;
                if (hd < dist) { dist = hd; Vector2 n = new Vector2(-ss.y, ss.x).normalized; normal = Vector2.Dot(n, dir) > 0 ? -n : n; }
            }
            return !float.IsInfinity(dist);
        }
    }
}
