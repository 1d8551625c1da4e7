// Stand-in for the Unity engine's 2D physics: rigidbodies integrated each fixed step with no gravity and
// no collision response; colliders as axis-aligned boxes in world space kept in a spatial grid; trigger
// and collision messages; Raycast and OverlapCircleAll.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public bool isKinematic;
        internal Vector2 force;
        public void AddForce(Vector2 f) { force += f; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 min, max;
        internal Rigidbody2D body;
        internal readonly List<long> cells = new List<long>();
        internal readonly int id = ++Physics2D.nextId;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal abstract void UpdateBounds();
        internal void SetBounds(Vector3 center, float ex, float ey)
        {
            min = new Vector2(center.x - ex, center.y - ey);
            max = new Vector2(center.x + ex, center.y + ey);
        }
        internal void BoxBounds(Vector2 size)
        {
            Vector3 s = transform.lossyScale;
            Vector3 ax = transform.rotation * new Vector3(size.x * s.x / 2, 0, 0);
            Vector3 ay = transform.rotation * new Vector3(0, size.y * s.y / 2, 0);
            // A rotated box is widened to the axis-aligned box around it, so contacts and hits can
            // occur beyond Unity's exact rotated shape. For example, a unit box turned by 45
            // degrees gets half-extents of about 0.707 on each axis.
            SetBounds(transform.TransformPoint(offset), Math.Abs(ax.x) + Math.Abs(ay.x), Math.Abs(ax.y) + Math.Abs(ay.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override void UpdateBounds() { BoxBounds(size); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle is tested as its bounding square, so a point near a corner, such as (0.45,
        /// 0.45) for radius 0.5, counts as inside although Unity's circle would miss it.
        /// </summary>
        internal override void UpdateBounds() { BoxBounds(new Vector2(radius * 2, radius * 2)); }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        internal override void UpdateBounds()
        {
            Vector3[] world = points.Select(p => transform.TransformPoint(p + offset)).ToArray();
            min = new Vector2(world.Min(p => p.x) - 0.01f, world.Min(p => p.y) - 0.01f);
            max = new Vector2(world.Max(p => p.x) + 0.01f, world.Max(p => p.y) + 0.01f);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        internal static int nextId;
        const float Cell = 2f;
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly HashSet<Collider2D> moving = new HashSet<Collider2D>();
        static readonly HashSet<Transform> moved = new HashSet<Transform>();
        static readonly Dictionary<long, List<Collider2D>> grid = new Dictionary<long, List<Collider2D>>();
        static HashSet<long> contacts = new HashSet<long>();

        internal static void Reset() { colliders.Clear(); bodies.Clear(); moving.Clear(); moved.Clear(); grid.Clear(); contacts.Clear(); }
        internal static void Added(Component c)
        {
            if (c is Collider2D col) colliders.Add(col);
            else if (c is Rigidbody2D rb) bodies.Add(rb);
            else return;
            Moved(c.transform);
        }
        internal static void Moved(Transform t) { if (t.gameObject != null && !t.gameObject.template) moved.Add(t); }
        internal static void Cleanup()
        {
            foreach (Collider2D c in colliders.Where(c => c.destroyed)) Regrid(c, false);
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            moving.RemoveWhere(c => c.destroyed);
        }

        static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }
        static long Key(int x, int y) { return ((long)x << 32) ^ (uint)y; }
        static int CellOf(float v) { return (int)Math.Floor(v / Cell); }

        /// <summary>Brings the grid up to date with every transform that changed since the last look.</summary>
        static void Refresh()
        {
            if (moved.Count == 0) return;
            var changed = moved.ToList();
            moved.Clear();
            foreach (Transform t in changed)
            {
                if (t.destroyed) continue;
                foreach (Transform d in t.Hierarchy())
                    foreach (Component comp in d.gameObject.components)
                        if (comp is Collider2D c && !c.destroyed)
                        {
                            c.body = c.attachedRigidbody;
                            if (c.body != null) moving.Add(c); else moving.Remove(c);
                            Regrid(c, true);
                        }
            }
        }

        static void Regrid(Collider2D c, bool add)
        {
            foreach (long k in c.cells) grid[k].Remove(c);
            c.cells.Clear();
            if (!add) return;
            c.UpdateBounds();
            for (int x = CellOf(c.min.x); x <= CellOf(c.max.x); x++)
                for (int y = CellOf(c.min.y); y <= CellOf(c.max.y); y++)
                {
                    long k = Key(x, y);
                    if (!grid.TryGetValue(k, out var list)) grid[k] = list = new List<Collider2D>();
                    list.Add(c);
                    c.cells.Add(k);
                }
        }

        static IEnumerable<Collider2D> Near(Vector2 min, Vector2 max)
        {
            Refresh();
            var seen = new HashSet<Collider2D>();
            for (int x = CellOf(min.x); x <= CellOf(max.x); x++)
                for (int y = CellOf(min.y); y <= CellOf(max.y); y++)
                    if (grid.TryGetValue(Key(x, y), out var list))
                        foreach (Collider2D c in list.ToArray())
                            if (seen.Add(c) && Live(c)) yield return c;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in bodies.ToArray())
            {
                if (rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
                if (!rb.isKinematic && (rb.velocity.x != 0 || rb.velocity.y != 0 || rb.force.x != 0 || rb.force.y != 0))
                {
                    // No gravity, drag or collision response is applied, unlike Unity's default
                    // Rigidbody2D, so a body moves only by its velocity and added forces and
                    // passes through colliders.
                    rb.velocity += rb.force * (dt / Math.Max(rb.mass, 1e-4f));
                    rb.transform.position += (Vector3)(rb.velocity * dt);
                }
                rb.force = Vector2.zero;
            }
            Refresh();

            var now = new HashSet<long>();
            var events = new List<Action>();
            foreach (Collider2D a in moving.ToList())
            {
                if (!Live(a)) continue;
                foreach (Collider2D b in Near(a.min, a.max).ToList())
                {
                    if (b == a || b.body == a.body || !Overlap(a, b)) continue;
                    Collider2D first = a.id < b.id ? a : b, second = a.id < b.id ? b : a;
                    long key = ((long)first.id << 32) | (uint)second.id;
                    if (!now.Add(key)) continue;
                    bool fresh = !contacts.Contains(key);
                    if (first.isTrigger || second.isTrigger)
                    {
                        string msg = fresh ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        events.Add(() => { Send(first, msg, second); Send(second, msg, first); });
                    }
                    else if (fresh)
                        events.Add(() => { Send(first, "OnCollisionEnter2D", Hit(first, second)); Send(second, "OnCollisionEnter2D", Hit(second, first)); });
                }
            }
            // Only Enter and Stay for triggers and Enter for collisions are sent. A pair that
            // drops out of contacts gets no OnTriggerExit2D or OnCollisionExit2D, and touching
            // solid colliders get no OnCollisionStay2D, all of which Unity sends.
            contacts = now;
            foreach (Action e in events) e();
        }

        static Collision2D Hit(Collider2D self, Collider2D other)
        {
            Rigidbody2D ro = other.body, rs = self.body;
            Vector2 vo = ro == null ? Vector2.zero : ro.velocity, vs = rs == null ? Vector2.zero : rs.velocity;
            return new Collision2D { collider = other, gameObject = ro != null ? ro.gameObject : other.gameObject, relativeVelocity = vo - vs };
        }

        static void Send(Collider2D target, string message, object arg)
        {
            if (!Live(target)) return;
            var receivers = new List<GameObject> { target.gameObject };
            Rigidbody2D rb = target.body;
            if (rb != null && rb.gameObject != target.gameObject) receivers.Add(rb.gameObject);
            foreach (GameObject go in receivers)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.isActiveAndEnabled && !mb.destroyed) EngineHost.Message(mb, message, arg);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            Vector2 dir = direction.normalized;
            // Unity casts an infinite ray without limit. Here the ray stops after 1000 units, so a
            // collider farther away is never hit.
            if (float.IsInfinity(distance)) distance = 1000;
            Vector2 end = origin + dir * distance;
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (Collider2D c in Near(new Vector2(Math.Min(origin.x, end.x), Math.Min(origin.y, end.y)), new Vector2(Math.Max(origin.x, end.x), Math.Max(origin.y, end.y))))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float tmin = 0, tmax = distance;
                if (!Slab(origin.x, dir.x, c.min.x, c.max.x, ref tmin, ref tmax) || !Slab(origin.y, dir.y, c.min.y, c.max.y, ref tmin, ref tmax)) continue;
                if (tmin < best) { best = tmin; hit = new RaycastHit2D { collider = c, point = origin + dir * tmin }; }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tmin = Math.Max(tmin, Math.Min(t1, t2));
            tmax = Math.Min(tmax, Math.Max(t1, t2));
            return tmin <= tmax;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Near(point - new Vector2(radius, radius), point + new Vector2(radius, radius)).Where(c =>
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
                float dx = Math.Max(c.min.x - point.x, Math.Max(0, point.x - c.max.x));
                float dy = Math.Max(c.min.y - point.y, Math.Max(0, point.y - c.max.y));
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }
    }
}
