// Stand-in for Unity's 3D physics (engine is absent): Collider, Box/SphereCollider, Rigidbody, Physics.Raycast, trigger contacts by bounds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public class Collider : Component
    {
        public Collider() { Registry<Collider>.Add(this); }
        internal bool m_enabled = true;
        public bool enabled { get => m_enabled; set => m_enabled = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal virtual float SphereRadius => -1f;   // >= 0 for a sphere collider
        public Vector3 ClosestPoint(Vector3 p) => bounds.ClosestPoint(p);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => PhysicsWorld.RayCollider(ray, this, maxDistance, out hitInfo);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// The box grows to the world-axis box around its eight transformed corners, so a rotated
        /// box overlaps, and is hit by rays, over a larger area than Unity's oriented box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                var t = transform; Vector3 h = size * 0.5f;
                var b = new Bounds(t.TransformPoint(center - h), Vector3.zero);
                for (int i = 1; i < 8; i++) b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override float SphereRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds { get { float r = SphereRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); } }
    }

    public class Rigidbody : Component
    {
        public Rigidbody() { Registry<Rigidbody>.Add(this); }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// The transform moves at once, whereas Unity applies MovePosition and MoveRotation in the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { position = p; }
        public void MoveRotation(Quaternion r) { rotation = r; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        /// <summary>
        /// Velocity changes at once, whereas Unity holds the force until the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass > 0 ? mass : 1f, dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / m * dt; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / m; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// The body never sleeps, unlike Unity's bodies, which sleep once nearly still; WakeUp does
        /// nothing and Sleep only zeroes both velocities.
        /// </summary>
        public bool IsSleeping() => false;
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        /// <summary>
        /// Only gravity, drag and velocity move the body: there are no collisions, and
        /// angularVelocity never rotates it, unlike Unity.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            if (drag > 0f) velocity *= 1f / (1f + drag * dt);
            if (velocity != Vector3.zero) position += velocity * dt;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray) => Raycast(ray, out _);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var all = RaycastAll(ray, maxDistance, layerMask, q);
            hitInfo = all.Length > 0 ? all[0] : default(RaycastHit);
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            var hits = new List<RaycastHit>();
            foreach (var c in PhysicsWorld.ActiveColliders3D())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !triggers)) continue;
                if (PhysicsWorld.RayCollider(ray, c, maxDistance, out RaycastHit h)) hits.Add(h);
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}

namespace UnityEngine.StandIn
{
    public static partial class PhysicsWorld
    {
        static Dictionary<long, (Collider a, Collider b)> s_contacts3D = new Dictionary<long, (Collider, Collider)>();
        static bool Live3D(Collider c) => c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
        internal static IEnumerable<Collider> ActiveColliders3D() => Registry<Collider>.Live().Where(Live3D);

        internal static bool Overlaps3D(Collider c, Vector3 center, float radius) => c.bounds.SqrDistance(center) <= radius * radius && (c.SphereRadius < 0f || (c.bounds.center - center).magnitude <= c.SphereRadius + radius);
        static bool Overlaps3D(Collider a, Collider b)
        {
            Bounds ba = a.bounds, bb = b.bounds;
            if (!ba.Intersects(bb)) return false;
            if (a.SphereRadius >= 0f) return Overlaps3D(b, ba.center, a.SphereRadius);
            if (b.SphereRadius >= 0f) return Overlaps3D(a, bb.center, b.SphereRadius);
            return true;
        }

        internal static bool RayCollider(Ray ray, Collider c, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float t;
            Vector3 n;
            if (c.SphereRadius >= 0f)
            {
                Vector3 m = ray.origin - c.bounds.center; float r = c.SphereRadius;
                float bq = Vector3.Dot(m, ray.direction), cq = m.sqrMagnitude - r * r;
                if (cq <= 0f) return false;   // Unity's ray ignores a sphere it starts in
                if (bq > 0f) return false;
                float disc = bq * bq - cq; if (disc < 0f) return false;
                t = -bq - (float)Math.Sqrt(disc);
                n = (ray.GetPoint(t) - c.bounds.center).normalized;
            }
            else
            {
                Bounds b = c.bounds;
                if (b.Contains(ray.origin) || !b.IntersectRay(ray, out t)) return false;
                Vector3 p = ray.GetPoint(t) - b.center, e = b.extents;
                n = Vector3.zero;
                float best = float.MaxValue;
                for (int i = 0; i < 3; i++) { float d = Math.Abs(Math.Abs(p[i]) - e[i]); if (d < best) { best = d; n = Vector3.zero; n[i] = Math.Sign(p[i]); } }
            }
            if (t > maxDistance) return false;
            hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = n };
            return true;
        }

        static void Step3D()
        {
            var cols = ActiveColliders3D().ToList();
            if (cols.Count < 2 && s_contacts3D.Count == 0) return;
            var now = new Dictionary<long, (Collider a, Collider b)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    // Unity sends trigger messages only when at least one collider of the pair has
                    // a Rigidbody; here pairs with none still get them.
                    var ra = a.attachedRigidbody; if (ra != null && ra == b.attachedRigidbody) continue;
                    if (!Overlaps3D(a, b)) continue;
                    now[Key(a, b)] = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                }
            var before = s_contacts3D;
            s_contacts3D = now;
            foreach (var kv in now)
            {
                var (a, b) = kv.Value;
                if (!Live3D(a) || !Live3D(b)) continue;
                string msg = before.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter";
                Deliver(a, b, msg); Deliver(b, a, msg);
            }
            foreach (var kv in before)
                if (!now.ContainsKey(kv.Key)) { Deliver(kv.Value.a, kv.Value.b, "OnTriggerExit"); Deliver(kv.Value.b, kv.Value.a, "OnTriggerExit"); }
        }
    }
}
