// Stand-in for Unity's 2D physics queries: Physics2D.Raycast, LayerMask and the per-frame trigger overlaps (OnTriggerEnter2D).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Carries only collider, point and distance: unlike Unity's RaycastHit2D it has no normal and
    /// no conversion to bool, so a miss shows as a null collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public struct LayerMask
    {
        // Unity's built-in layers; the game uses no others.
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int i = Array.IndexOf(names, n);
                if (i >= 0) mask |= 1 << i;
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        private const int DefaultRaycastLayers = ~(1 << 2);
        private static HashSet<long> touching = new HashSet<long>();

        // The enabled colliders on active objects in the world, in hierarchy order.
        internal static List<Collider2D> Active()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in World.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (c.enabled) list.Add(c);
                }
            }
            return list;
        }

        // The nearest collider on the ray within distance; colliders holding the origin are not hit.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D hit = new RaycastHit2D();
            Vector2 dir = direction / direction.magnitude;
            foreach (Collider2D c in Active())
            {
                if ((1 << c.gameObject.layer & layerMask) == 0) continue;
                float t = c.Raycast(origin, dir);
                if (t >= 0 && t <= distance && (hit.collider == null || t < hit.distance))
                {
                    hit.collider = c;
                    hit.distance = t;
                    hit.point = origin + dir * t;
                }
            }
            return hit;
        }

        // OnTriggerEnter2D(other) to both objects when a trigger starts to overlap another collider.
        internal static void RunFrame()
        {
            List<Collider2D> all = Active();
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            foreach (Collider2D a in all)
            {
                // No Rigidbody2D is required: a trigger overlapping any collider on another object
                // counts, whereas Unity sends trigger messages only when one of the pair has a
                // Rigidbody2D.
                if (!a.isTrigger) continue;
                foreach (Collider2D b in all)
                {
                    if (b.gameObject == a.gameObject || !a.Overlaps(b)) continue;
                    int x = Math.Min(a.GetInstanceID(), b.GetInstanceID()), y = Math.Max(a.GetInstanceID(), b.GetInstanceID());
                    long key = (long)x << 32 | (uint)y;
                    if (now.Add(key) && !touching.Contains(key)) entered.Add(new[] { a, b });
                }
            }
            touching = now;
            foreach (Collider2D[] pair in entered)
            {
                Send(pair[0], pair[1]);
                Send(pair[1], pair[0]);
            }
        }

        private static void Send(Collider2D self, Collider2D other)
        {
            if (self != null && self.gameObject.activeInHierarchy) self.gameObject.SendMessage("OnTriggerEnter2D", other);
        }

        internal static void ResetAll() { touching.Clear(); }
    }
}
