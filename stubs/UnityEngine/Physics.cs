// Stand-in for Unity's physics (3D and 2D), plain: bodies move by velocity and gravity, colliders overlap as
// world-aligned boxes; triggers get enter/stay/exit, solid contacts push the moving body out and stop it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size => extents * 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => Math.Abs(p.x - center.x) <= extents.x && Math.Abs(p.y - center.y) <= extents.y && Math.Abs(p.z - center.z) <= extents.z;
        public bool Intersects(Bounds b) =>
            Math.Abs(center.x - b.center.x) <= extents.x + b.extents.x && Math.Abs(center.y - b.center.y) <= extents.y + b.extents.y && Math.Abs(center.z - b.center.z) <= extents.z + b.extents.z;
    }

    /// <summary>
    /// Acceleration gets no explicit value here, so it equals Impulse (1), and AddForce treats it
    /// as an impulse divided by mass; in Unity, Acceleration is 5 and ignores mass.
    /// </summary>
    public enum ForceMode { Force, Acceleration, Impulse = 1, VelocityChange = 2 }
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// Only "Default" maps to 0 here and every other name gives -1, unlike Unity, which also
        /// returns its built-in layers and the project's own layers.
        /// </summary>
        public static int NameToLayer(string name) => name == "Default" ? 0 : -1;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic, freezeRotation;
        /// <summary>
        /// drag is never read here, so velocity does not decay, unlike Unity, which applies linear
        /// drag each physics step.
        /// </summary>
        public float mass = 1, drag;
        /// <summary>
        /// The velocity changes at once here, whereas Unity applies the force during its next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : mode == ForceMode.VelocityChange ? force : force / mass * Time.fixedDeltaTime;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1, mass = 1;
        public bool simulated = true, isKinematic, freezeRotation;
        /// <summary>
        /// Setting Static makes the body Kinematic, and reading the type gives Kinematic back,
        /// unlike Unity, where Static is a distinct type that never moves.
        /// </summary>
        public RigidbodyType2D bodyType { get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } set { isKinematic = value != RigidbodyType2D.Dynamic; } }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
        internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 e = Vector3.Scale(t.lossyScale, size) * 0.5f;
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
            var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.TransformPoint(center), ext * 2);
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => Box(transform, center, size);
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2); }
        }
    }
    public class MeshCollider : Collider
    {
        public bool convex;
        /// <summary>
        /// The mesh is ignored: the bounds are always a unit box at the transform, unlike Unity,
        /// which uses the mesh's extent.
        /// </summary>
        public override Bounds bounds => Box(transform, Vector3.zero, Vector3.one);
    }
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2 * Math.Abs(s.x), Math.Max(height, radius * 2) * Math.Abs(s.y), radius * 2 * Math.Abs(s.z))); }
        }
        /// <summary>
        /// Move teleports by the full motion and then pushes out of each overlapping non-trigger
        /// collider's box, with no sweep, step offset or slope limit as Unity's capsule has.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            transform.position += motion;
            isGrounded = false;
            var flags = CollisionFlags.None;
            foreach (var other in Physics.Colliders().Where(c => c != this && !c.isTrigger))
            {
                Vector3 push = Physics.PushOut(bounds, other.bounds, false);
                if (push == Vector3.zero) continue;
                transform.position += push;
                if (push.y > 0) { isGrounded = true; flags |= CollisionFlags.Below; }
                else if (push.y < 0) flags |= CollisionFlags.Above;
                else flags |= CollisionFlags.Sides;
            }
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            return flags;
        }
    }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract Vector2 Size { get; }
        public Bounds bounds
        {
            get
            {
                Vector2 s = Size; Vector3 k = transform.lossyScale;
                // 圆转动时外框不变
                var b = this is CircleCollider2D ? new Bounds(transform.TransformPoint(offset), new Vector3(s.x, s.y, 0) * Math.Max(Math.Abs(k.x), Math.Abs(k.y)))
                    : Collider.Box(transform, offset, new Vector3(s.x, s.y, 0));
                b.extents.z = float.MaxValue / 4;
                return b;
            }
        }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Vector2 Size => size; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; internal override Vector2 Size => new Vector2(radius * 2, radius * 2); }

    /// <summary>
    /// Only the other collider is carried; the contact points, impulse and relative velocity that
    /// Unity's Collision provides are absent.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }
    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        // 接触和它开始时的种类 (true: 碰撞, false: 触发); 结束时发同一种的 Exit
        static readonly Dictionary<(Behaviour, Behaviour), bool> contacts = new Dictionary<(Behaviour, Behaviour), bool>();
        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); contacts.Clear(); }

        internal static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
        static IEnumerable<Collider2D> Colliders2D() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled && !c.destroyed).ToList();

        // a 被推出 b 所需的最小位移 (二维时不看 z); 不相交为零
        internal static Vector3 PushOut(Bounds a, Bounds b, bool flat)
        {
            var push = Vector3.zero; float best = float.MaxValue;
            for (int i = 0; i < (flat ? 2 : 3); i++)
            {
                float d = a.center[i] - b.center[i], overlap = a.extents[i] + b.extents[i] - Math.Abs(d);
                if (overlap <= 0) return Vector3.zero;
                if (overlap < best) { best = overlap; push = Vector3.zero; push[i] = d >= 0 ? overlap : -overlap; }
            }
            return push;
        }
        static bool Touching(Bounds a, Bounds b, bool flat)
        {
            for (int i = 0; i < (flat ? 2 : 3); i++)
                if (Math.Abs(a.center[i] - b.center[i]) > a.extents[i] + b.extents[i] + 0.01f) return false;
            return true;
        }

        internal static void Simulate(float dt)
        {
            foreach (var go in Engine.objects.Where(g => g.activeInHierarchy).ToList())
            {
                var rb = go.GetComponent<Rigidbody>();
                if (rb != null && !rb.isKinematic)
                {
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    go.transform.position += rb.velocity * dt;
                    if (!rb.freezeRotation && rb.angularVelocity != Vector3.zero)
                        go.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * go.transform.rotation;
                }
                var rb2 = go.GetComponent<Rigidbody2D>();
                if (rb2 != null && rb2.simulated && !rb2.isKinematic)
                {
                    rb2.velocity += (Vector2)gravity * rb2.gravityScale * dt;
                    go.transform.position += (Vector3)(rb2.velocity * dt);
                    if (!rb2.freezeRotation && rb2.angularVelocity != 0) go.transform.Rotate(0, 0, rb2.angularVelocity * dt, Space.World);
                }
            }
            var now = new HashSet<(Behaviour, Behaviour)>();
            var cols = Colliders().ToList();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    Contact(cols[i], cols[j], cols[i].attachedRigidbody, cols[j].attachedRigidbody, now, false);
            var cols2 = Colliders2D().Select(c => (c, body: c.attachedRigidbody)).Where(p => p.body == null || p.body.simulated).ToList();
            for (int i = 0; i < cols2.Count; i++)
                for (int j = i + 1; j < cols2.Count; j++)
                    Contact(cols2[i].c, cols2[j].c, cols2[i].body, cols2[j].body, now, true);
            foreach (var gone in contacts.Where(p => !now.Contains(p.Key)).ToList())
            {
                contacts.Remove(gone.Key);
                if (!gone.Key.Item1 || !gone.Key.Item2) continue;
                Send(gone.Key.Item1, gone.Key.Item2, "Exit", gone.Value);
            }
        }

        static bool Trigger(Behaviour a, Behaviour b) => a is Collider ca ? ca.isTrigger || ((Collider)b).isTrigger : ((Collider2D)a).isTrigger || ((Collider2D)b).isTrigger;
        static bool Moving(Component body) => body is Rigidbody r ? !r.isKinematic : body is Rigidbody2D r2 && !r2.isKinematic;

        static void Contact(Behaviour a, Behaviour b, Component ra, Component rb, HashSet<(Behaviour, Behaviour)> now, bool flat)
        {
            if (a.gameObject == b.gameObject) return;
            if (ra != null && ra == rb) return;
            bool ctrlA = a is CharacterController, ctrlB = b is CharacterController;
            if (ra == null && rb == null && !ctrlA && !ctrlB) return;
            Bounds ba = a is Collider c3 ? c3.bounds : ((Collider2D)a).bounds, bb = b is Collider d3 ? d3.bounds : ((Collider2D)b).bounds;
            bool trigger = Trigger(a, b);
            if (trigger ? PushOut(ba, bb, flat) == Vector3.zero : !Touching(ba, bb, flat)) return;
            if (!trigger)
            {
                if (ctrlA || ctrlB) return;
                bool moveA = Moving(ra), moveB = Moving(rb);
                if (!moveA && !moveB) return;
                Component body = moveA ? ra : rb;
                Vector3 push = moveA ? PushOut(ba, bb, flat) : PushOut(bb, ba, flat);
                body.transform.position += push;
                for (int i = 0; i < 3; i++)
                    if (push[i] != 0)
                    {
                        if (body is Rigidbody r && r.velocity[i] * push[i] < 0) { var v = r.velocity; v[i] = 0; r.velocity = v; }
                        if (body is Rigidbody2D r2 && i < 2 && r2.velocity[i] * push[i] < 0) { var v = r2.velocity; if (i == 0) v.x = 0; else v.y = 0; r2.velocity = v; }
                    }
            }
            var key = (a, b);
            now.Add(key);
            Send(a, b, contacts.TryAdd(key, !trigger) ? "Enter" : "Stay", !trigger);
        }

        static void Send(Behaviour a, Behaviour b, string phase, bool collision)
        {
            bool flat = a is Collider2D;
            string message = (collision ? "OnCollision" : "OnTrigger") + phase + (flat ? "2D" : "");
            Deliver(a, b, message, collision, flat);
            Deliver(b, a, message, collision, flat);
        }
        static void Deliver(Behaviour self, Behaviour other, string message, bool collision, bool flat)
        {
            object arg = !collision ? (object)other : flat ? new Collision2D { collider = (Collider2D)other, otherCollider = (Collider2D)self } : (object)new Collision { collider = (Collider)other };
            self.gameObject.SendMessage(message, arg);
            Component body = flat ? (Component)((Collider2D)self).attachedRigidbody : ((Collider)self).attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The default mask hits every layer, unlike Unity's default, which skips Ignore Raycast;
        /// shapes are tested as axis-aligned boxes, so circles and rotated boxes are hit at their
        /// outer box.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var best = new RaycastHit2D(); float bestT = float.MaxValue;
            Vector2 d = direction.normalized;
            foreach (var c in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                float tmin = 0, tmax = distance;
                bool hit = true;
                for (int i = 0; i < 2 && hit; i++)
                {
                    float o = i == 0 ? origin.x : origin.y, dir = i == 0 ? d.x : d.y, lo = b.min[i], hi = b.max[i];
                    if (Math.Abs(dir) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                    hit = tmin <= tmax;
                }
                if (hit && tmin < bestT) { bestT = tmin; best = new RaycastHit2D { collider = c, distance = tmin, point = origin + d * tmin }; }
            }
            return best;
        }
    }
}
