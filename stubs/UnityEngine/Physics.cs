// Stand-in for UnityEngine's 2D and 3D physics over collider bounds: raycasts, picking under the pointer,
// and a plain 2D body step: gravity; a body that moves into a static or kinematic collider, or down
// onto one it already overlaps from above, stops there; OnCollisionEnter2D on both sides when a
// moving body starts to touch another collider.
// Colliders are their bounds, so hollow shapes (bowls, jars) hold nothing: the host moves things in
// and out of them, as the animations would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// Only the position, offset and scale shape the box, so a rotated collider keeps an
        /// axis-aligned box of its unrotated size, while Unity's bounds enclose the rotated shape.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position + center, Vector3.Scale(size, Abs(transform.lossyScale)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public sealed class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset;
        protected virtual Vector2 Size => Vector2.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = Collider.Abs(transform.lossyScale);
                return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y), new Vector3(Size.x * s.x, Size.y * s.y, 0));
            }
        }
        internal bool Overlaps(Collider2D other) => Overlaps(other, Vector3.zero);

        /// <summary> Overlap anywhere along a step just made (swept back by it). </summary>
        internal bool Overlaps(Collider2D other, Vector3 step)
        {
            Bounds a = bounds, b = other.bounds;
            float minX = Math.Min(a.min.x, a.min.x - step.x), maxX = Math.Max(a.max.x, a.max.x - step.x);
            float minY = Math.Min(a.min.y, a.min.y - step.y), maxY = Math.Max(a.max.y, a.max.y - step.y);
            return minX <= b.max.x && maxX >= b.min.x && minY <= b.max.y && maxY >= b.min.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 Size => size;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// A circle is tested as the square around it, so its corners touch things that Unity's
        /// round collider would miss.
        /// </summary>
        protected override Vector2 Size => new Vector2(radius * 2, radius * 2);
    }

    /// <summary>
    /// Without points this falls back to the 1 by 1 box of Collider2D, scaled by the transform,
    /// while Unity uses the polygon's own outline.
    /// </summary>
    public sealed class PolygonCollider2D : Collider2D { }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1;
    }

    public sealed class PointEffector2D : Behaviour
    {
        /// <summary>
        /// The magnitude is only stored and nothing in this physics pushes bodies, while Unity's
        /// effector applies this force to bodies inside it.
        /// </summary>
        public float forceMagnitude { get; set; }
    }

    public sealed class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public float fraction { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (GameObject go in Engine.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Collider c in go.components.OfType<Collider>())
                        if (c.enabled && Physics2D.Slab(c.bounds, ray.origin, ray.direction, float.MaxValue, true, out float d) && d < best)
                        {
                            best = d;
                            hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * d, distance = d };
                        }
            return best < float.MaxValue;
        }

        /// <summary>The object under a screen point, as the engine finds it for mouse messages: the
        /// nearest 3D collider on the camera ray, else the top-most 2D collider at that point (of equal
        /// ones, the one centred nearest).</summary>
        public static GameObject Pick(Vector3 screenPosition)
        {
            Camera cam = Camera.main;
            if (!cam) return null;
            Ray ray = cam.ScreenPointToRay(screenPosition);
            if (Raycast(ray, out RaycastHit hit)) return hit.collider.gameObject;
            return Physics2D.Colliders().Where(c => c.bounds.Contains2D(ray.origin))
                .OrderByDescending(c => c.GetComponent<Renderer>() is Renderer r ? r.sortingOrder : 0)
                .ThenBy(c => ((Vector2)(c.bounds.center - ray.origin)).magnitude)
                .Select(c => c.gameObject).FirstOrDefault();
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<Collider2D> Colliders()
        {
            foreach (GameObject go in Engine.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Collider2D c in go.components.OfType<Collider2D>())
                        if (c.enabled && !c.destroyed) yield return c;
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 dir = ((Vector3)direction).normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
                if (Slab(c.bounds, origin, dir, distance, false, out float d))
                    hits.Add(new RaycastHit2D { collider = c, fraction = distance > 0 ? d / distance : 0 });
            return hits.OrderBy(h => h.fraction).ToArray();
        }

        /// <summary>Ray or segment against a box; a zero direction tests the origin point alone.</summary>
        internal static bool Slab(Bounds b, Vector3 origin, Vector3 dir, float length, bool useZ, out float distance)
        {
            float near = 0, far = length;
            distance = 0;
            for (int axis = 0; axis < (useZ ? 3 : 2); axis++)
            {
                float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
                float min = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                float max = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                if (Math.Abs(d) < 1e-7f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }

        /// <summary>A body that already overlaps a collider from above and moves down rests on it.</summary>
        static bool Above(Collider2D c, Collider2D o, Vector3 step) => step.y < 0 && c.bounds.center.y - step.y >= o.bounds.max.y;

        static bool Dynamic(Collider2D c)
        {
            Rigidbody2D body = c.GetComponent<Rigidbody2D>();
            return body != null && !body.isKinematic;
        }

        internal static void Simulate(float dt)
        {
            List<Collider2D> all = Colliders().Where(c => !c.isTrigger).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
                List<Collider2D> own = all.Where(c => c.gameObject == go).ToList();
                List<Collider2D> before = all.Where(o => o.gameObject != go && own.Any(c => c.Overlaps(o))).ToList();
                body.velocity += gravity * (body.gravityScale * dt);
                Vector3 step = body.velocity * dt;
                go.transform.position += step;
                foreach (Collider2D c in own)
                    foreach (Collider2D o in all)
                        if (o.gameObject != go && c.Overlaps(o, step)) now.Add(c.GetHashCode() < o.GetHashCode() ? (c, o) : (o, c));
                if (all.Any(o => o.gameObject != go && !Dynamic(o) && own.Any(c => c.Overlaps(o, step) && (!before.Contains(o) || Above(c, o, step)))))
                {
                    go.transform.position -= step;
                    body.velocity = Vector2.zero;
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
                if (!contacts.Contains((a, b)))
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            contacts = now;
        }
    }
}
