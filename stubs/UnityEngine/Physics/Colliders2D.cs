// Stand-in for Unity's 2D physics components (engine is absent): Collider2D and its shapes, Rigidbody2D, LayerMask, RaycastHit2D.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics types: each collider and body registers itself when constructed,
    /// colliders hand their world shape to PhysicsWorld for bounds, overlap and touch tests, and
    /// Rigidbody2D.Step advances one fixed step of gravity, drag and velocity.
    /// </summary>
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public abstract class Collider2D : Behaviour
    {
        protected Collider2D() { Registry<Collider2D>.Add(this); }
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Rigidbody2D attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody2D>() : null;
        public Bounds bounds { get { var s = PhysicsWorld.Shape(this); return new Bounds(new Vector3((s.min.x + s.max.x) / 2f, (s.min.y + s.max.y) / 2f, transform.position.z), new Vector3(s.max.x - s.min.x, s.max.y - s.min.y, 0f)); } }
        public bool OverlapPoint(Vector2 point) => PhysicsWorld.Overlaps(PhysicsWorld.Shape(this), Shape2D.Circle(point, 0f));
        public bool IsTouching(Collider2D other) => other != null && PhysicsWorld.IsTouching(this, other);
        /// <summary>
        /// Uses the axis-aligned bounds, so near the corners of a circle or rotated box it can give
        /// a point that Unity, which uses the exact shape, would not.
        /// </summary>
        public Vector2 ClosestPoint(Vector2 position) => (Vector2)bounds.ClosestPoint(position);
        // World shape of this collider: a closed polygon, an open chain, or a circle (one point with a radius).
        internal abstract Shape2D WorldShape();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public float edgeRadius { get; set; }
        internal override Shape2D WorldShape()
        {
            Vector2 h = size * 0.5f, o = offset;
            var t = transform;
            return Shape2D.Poly(new Vector2[] { t.TransformPoint(o + new Vector2(-h.x, -h.y)), t.TransformPoint(o + new Vector2(h.x, -h.y)), t.TransformPoint(o + new Vector2(h.x, h.y)), t.TransformPoint(o + new Vector2(-h.x, h.y)) }, true, edgeRadius);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape2D.Circle(transform.TransformPoint(offset), radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        Vector2[] m_points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        public Vector2[] points { get => (Vector2[])m_points.Clone(); set => m_points = value != null && value.Length >= 2 ? (Vector2[])value.Clone() : m_points; }
        public float edgeRadius { get; set; }
        public void Reset() { m_points = new[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) }; }
        internal override Shape2D WorldShape()
        {
            var t = transform; var w = new Vector2[m_points.Length];
            for (int i = 0; i < w.Length; i++) w[i] = t.TransformPoint(offset + m_points[i]);
            return Shape2D.Poly(w, false, edgeRadius);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        List<Vector2[]> m_paths = new List<Vector2[]> { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
        public Vector2[] points { get => (Vector2[])m_paths[0].Clone(); set { m_paths = new List<Vector2[]> { (Vector2[])(value ?? new Vector2[0]).Clone() }; } }
        internal override Shape2D WorldShape()
        {
            // All paths as one outline (the first path for containment), good enough for overlap by shape.
            var t = transform; var w = new List<Vector2>();
            foreach (var p in m_paths) foreach (var v in p) w.Add(t.TransformPoint(offset + v));
            if (w.Count == 0) w.Add(t.position);
            return Shape2D.Poly(w.ToArray(), w.Count > 2, 0f);
        }
    }

    /// <summary>
    /// Has no friction or bounciness here, unlike Unity's PhysicsMaterial2D.
    /// </summary>
    public class PhysicsMaterial2D : Object
    {
    }

    public class Rigidbody2D : Component
    {
        public Rigidbody2D() { Registry<Rigidbody2D>.Add(this); }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set { var e = transform.eulerAngles; transform.rotation = Quaternion.Euler(e.x, e.y, value); } }
        /// <summary>
        /// Moves the transform at once; Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 p) { position = p; }
        public void MoveRotation(float angle) { rotation = angle; }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            float m = mass > 0 ? mass : 1f;
            // Velocity changes at once here; Unity gathers forces and applies them in the next
            // physics step.
            velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.fixedDeltaTime;
        }
        /// <summary>
        /// Bodies never sleep in this stub, unlike Unity, so WakeUp does nothing.
        /// </summary>
        public bool IsSleeping() => false;
        public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
        public void WakeUp() { }
        public bool IsTouching(Collider2D c) { foreach (var mine in GetComponentsInChildren<Collider2D>()) if (mine.IsTouching(c)) return true; return false; }

        // One fixed step: dynamic bodies feel gravity and drag; dynamic and kinematic bodies move by their velocity.
        internal void Step(float dt)
        {
            if (!simulated || bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += Physics2D.gravity * gravityScale * dt;
                if (drag > 0f) velocity *= 1f / (1f + drag * dt);
            }
            if (velocity != Vector2.zero) position += velocity * dt;
            if (angularVelocity != 0f && !freezeRotation) rotation += angularVelocity * dt;
        }
    }

    [Serializable]
    public struct LayerMask
    {
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Vector2 centroid { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
