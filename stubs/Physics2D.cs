// Stand-in for the Unity engine's 2D physics (UnityEngine): box colliders, bodies that move by
// their velocity (no gravity and no collision response), contact messages, Raycast and BoxCast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// These bounds ignore the transform's scale, which Unity applies to the collider's size.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.All<Collider2D>().Where(c => c.enabled).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            BoxCast(origin, Vector2.zero, 0f, direction, distance, layerMask);

        // The nearest collider in the mask that the box meets moving from origin along direction.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle is ignored and the box is always axis-aligned here, while Unity rotates
            // it.
            var d = direction.normalized;
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Bounds b = c.bounds;
                float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, half = { size.x / 2, size.y / 2 };
                float[] lo = { b.min.x, b.min.y }, hi = { b.max.x, b.max.y };
                float enter = 0, exit = distance;
                for (int i = 0; i < 2 && enter <= exit; i++)
                {
                    float a = lo[i] - half[i], z = hi[i] + half[i];
                    if (Math.Abs(dir[i]) < 1e-6f)
                    {
                        if (o[i] < a || o[i] > z) enter = float.MaxValue;
                        continue;
                    }
                    float t1 = (a - o[i]) / dir[i], t2 = (z - o[i]) / dir[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        // Moves the bodies, then sends the messages of the contacts that began or, for triggers, ended.
        internal static void Step()
        {
            foreach (var rb in Engine.All<Rigidbody2D>()) rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            var cols = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && Overlap(a.bounds, b.bounds))
                        now.Add((a, b));
                }
            // No Stay messages and no OnCollisionExit2D are sent here, unlike Unity.
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
                if (!a.destroyed && !b.destroyed)
                {
                    Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                    Engine.Send(b.gameObject, "OnTriggerExit2D", a);
                }
            contacts = now;
        }
    }
}
