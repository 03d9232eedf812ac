// Stand-in for Unity's physics (engine not rebuilt): colliders with bounds, overlap and ray queries over the active,
// enabled colliders' world bounds and layers, Rigidbody2D keeping its velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        internal virtual Bounds Local { get { return new Bounds(); } }
        // World axis-aligned box of the local box; empty when disabled or inactive, as in Unity.
        public Bounds bounds { get { return Live ? World(transform, Local) : new Bounds(); } }

        internal static Bounds World(Transform t, Bounds b) { return World(t.position, t.rotation, t.lossyScale, b); }
        internal static Bounds World(Vector3 p, Quaternion q, Vector3 s, Bounds b)
        {
            Vector3 e = Vector3.Scale(s, b.extents), c = p + Quaternion.Rotate(q, Vector3.Scale(s, b.center));
            Vector3 x = Quaternion.Rotate(q, new Vector3(e.x, 0, 0)), y = Quaternion.Rotate(q, new Vector3(0, e.y, 0)), z = Quaternion.Rotate(q, new Vector3(0, 0, e.z));
            return new Bounds(c, new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z)) * 2);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        internal override Bounds Local { get { return new Bounds(center, size); } }
    }

    // The code makes only circles, of Unity's default radius 0.5.
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Scale stretches x and y separately here, so a scaled circle gets oval bounds, while
        /// Unity keeps a circle collider round, scaled by the larger of the two.
        /// </summary>
        public Bounds bounds { get { return Live ? Collider.World(transform, new Bounds(Vector3.zero, new Vector3(1, 1))) : new Bounds(); } }
    }

    public sealed class CircleCollider2D : Collider2D { }

    /// <summary>
    /// Velocity is only stored in this stub: nothing moves the body or applies gravity, unlike
    /// Unity's physics step.
    /// </summary>
    public sealed class Rigidbody2D : Component { public Vector2 velocity { get; set; } }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
    }

    public struct RaycastHit { public Vector3 point { get; internal set; } }

    public static class Physics
    {
        // Ignores layer 2 (Ignore Raycast) like Unity's default mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            float best = float.PositiveInfinity;
            // Each collider is tested as its axis-aligned world box, not its real turned shape,
            // and a box the ray starts inside is hit at distance 0, whereas Unity does not detect
            // colliders that contain the ray's origin.
            foreach (var c in All<Collider>(~4, c => c.Live)) best = Math.Min(best, Enter(ray, c.bounds));
            bool hit = best < float.PositiveInfinity;
            hitInfo = new RaycastHit { point = hit ? ray.origin + ray.direction * best : Vector3.zero };
            return hit;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // Distance is measured to the collider's axis-aligned world box, so a turned box can
            // be found from farther away than in Unity, which tests the real shape.
            return All<Collider>(layerMask, c => c.Live && Dist2(position, c.bounds) <= radius * radius).ToArray();
        }

        // A turned query box is taken as its axis-aligned bounds.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            Bounds q = Collider.World(center, orientation, Vector3.one, new Bounds(Vector3.zero, halfExtents * 2));
            return All<Collider>(layerMask, c =>
            {
                if (!c.Live) return false;
                Bounds b = c.bounds;
                return Math.Abs(b.center.x - q.center.x) <= b.extents.x + q.extents.x && Math.Abs(b.center.y - q.center.y) <= b.extents.y + q.extents.y
                    && Math.Abs(b.center.z - q.center.z) <= b.extents.z + q.extents.z;
            }).ToArray();
        }

        internal static List<T> All<T>(int layerMask, Predicate<T> hit)
        {
            var r = new List<T>();
            foreach (var g in StandIn.AllObjects)
                if (g.inScene && (layerMask & (1 << g.layer)) != 0)
                    foreach (var c in g.comps) if (c is T x && hit(x)) r.Add(x);
            return r;
        }

        static float Dist2(Vector3 p, Bounds b)
        {
            Vector3 lo = b.min, hi = b.max;
            float dx = Math.Max(Math.Max(lo.x - p.x, p.x - hi.x), 0), dy = Math.Max(Math.Max(lo.y - p.y, p.y - hi.y), 0), dz = Math.Max(Math.Max(lo.z - p.z, p.z - hi.z), 0);
            return dx * dx + dy * dy + dz * dz;
        }

        // Slab test: distance along the ray to where it enters the box, or +infinity.
        static float Enter(Ray r, Bounds b)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var a = OverlapCircleAll(point, radius, layerMask);
            return a.Length > 0 ? a[0] : null;
        }

        // Circles against circle colliders by centre distance.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Physics.All<Collider2D>(layerMask, c => c.Live && Vector2.Distance(point, c.bounds.center) <= radius + Math.Max(c.bounds.extents.x, c.bounds.extents.y)).ToArray();
        }
    }
}
