// Stand-in for Unity's 2D colliders (Box, Circle, Polygon): world-space shape tests through the transform, no simulation.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // World-space outline of a box or polygon; null for a circle.
        internal virtual Vector2[] WorldPath() { return null; }

        // World-space radius of a circle (its centre in `centre`); negative for other shapes.
        internal virtual float WorldCircle(out Vector2 centre)
        {
            centre = Vector2.zero;
            return -1f;
        }

        internal Vector2 ToWorld(Vector2 local) { return transform.TransformPoint(local + offset); }

        // False when the collider is disabled or its object inactive: it is not in the physics world then.
        public bool OverlapPoint(Vector2 point) { return isActiveAndEnabled && Contains(point); }

        internal bool Contains(Vector2 point)
        {
            Vector2 c;
            float r = WorldCircle(out c);
            return r >= 0 ? (point - c).sqrMagnitude <= r * r : Inside(WorldPath(), point);
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 ca, cb;
            float ra = WorldCircle(out ca), rb = other.WorldCircle(out cb);
            if (ra >= 0 && rb >= 0) return (ca - cb).magnitude <= ra + rb;
            if (ra >= 0) return CircleTouchesPath(ca, ra, other.WorldPath());
            if (rb >= 0) return CircleTouchesPath(cb, rb, WorldPath());
            Vector2[] a = WorldPath(), b = other.WorldPath();
            for (int i = 0; i < a.Length; i++)
            {
                for (int j = 0; j < b.Length; j++)
                {
                    if (SegmentsCross(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length])) return true;
                }
            }
            return Inside(b, a[0]) || Inside(a, b[0]);
        }

        // Distance along the unit direction to the shape's edge, or -1 when missed. A ray starting inside
        // misses (the game's setting: queries do not start in colliders).
        internal float Raycast(Vector2 origin, Vector2 dir)
        {
            Vector2 c;
            float r = WorldCircle(out c);
            if (r >= 0)
            {
                Vector2 o = origin - c;
                float b = Dot(o, dir), cc = o.sqrMagnitude - r * r, disc = b * b - cc;
                if (cc <= 0 || disc < 0 || b > 0) return -1f;
                return -b - (float)Math.Sqrt(disc);
            }
            Vector2[] path = WorldPath();
            if (Inside(path, origin)) return -1f;
            float best = -1f;
            for (int i = 0; i < path.Length; i++)
            {
                Vector2 p = path[i], e = path[(i + 1) % path.Length] - p;
                float denom = Cross(dir, e);
                if (Mathf.Abs(denom) < 1e-9f) continue;
                float t = Cross(p - origin, e) / denom, u = Cross(p - origin, dir) / denom;
                if (t >= 0 && u >= 0 && u <= 1 && (best < 0 || t < best)) best = t;
            }
            return best;
        }

        private static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
        private static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

        // Even-odd rule.
        private static bool Inside(Vector2[] path, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
            {
                Vector2 a = path[i], b = path[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }

        private static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(b - a, c - a), d2 = Cross(b - a, d - a), d3 = Cross(d - c, a - c), d4 = Cross(d - c, b - c);
            return d1 * d2 <= 0 && d3 * d4 <= 0 && (d1 != 0 || d2 != 0 || d3 != 0 || d4 != 0);
        }

        private static bool CircleTouchesPath(Vector2 c, float r, Vector2[] path)
        {
            if (Inside(path, c)) return true;
            for (int i = 0; i < path.Length; i++)
            {
                Vector2 a = path[i], e = path[(i + 1) % path.Length] - a;
                float t = e.sqrMagnitude > 0 ? Mathf.Clamp01(Dot(c - a, e) / e.sqrMagnitude) : 0f;
                if ((a + e * t - c).sqrMagnitude <= r * r) return true;
            }
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2[] WorldPath()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { ToWorld(new Vector2(-x, -y)), ToWorld(new Vector2(x, -y)), ToWorld(new Vector2(x, y)), ToWorld(new Vector2(-x, y)) };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        // A circle stays a circle: the larger of the x and y scales, as in Unity.
        internal override float WorldCircle(out Vector2 centre)
        {
            centre = ToWorld(Vector2.zero);
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        // Local-space outline; a unit square until the scene sets its own.
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2[] WorldPath() { return Array.ConvertAll(points, ToWorld); }
    }
}
