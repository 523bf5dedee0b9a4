// Stand-in of Unity's 2D physics: axis-aligned boxes, raycasts, gravity, impulses, push-out, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public enum ForceMode2D { Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal virtual (Vector2 min, Vector2 max) Box() => (transform.position, transform.position);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal override (Vector2 min, Vector2 max) Box()
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (c - half, c + half);
        }
    }

    /// <summary>
    /// Every live body falls and moves each step; there is no mass, drag or body type, so no body
    /// is kinematic or static as a Unity body can be.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float gravityScale = 1;
        /// <summary>An impulse on a body of mass 1: the velocity changes by the force.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => linearVelocity += force;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    /// <summary>
    /// Holds only the other collider, without Unity's contact points, relative velocity or other
    /// collision data.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>
        /// A float along y only, unlike Unity, where gravity is a Vector2.
        /// </summary>
        public static float gravity = -9.81f;
        internal static HashSet<(Collider2D, Collider2D, bool trigger)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();

        static List<Collider2D> Colliders() => EngineHost.Live<Collider2D>().ToList();

        static (float x, float y) Overlap(Collider2D a, Collider2D b)
        {
            var (p, q) = (a.Box(), b.Box());
            return (Math.Min(p.max.x, q.max.x) - Math.Max(p.min.x, q.min.x), Math.Min(p.max.y, q.max.y) - Math.Max(p.min.y, q.min.y));
        }

        /// <summary>The nearest collider along the ray, triggers included; colliders that hold the origin are skipped.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector2 d = direction.normalized;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Box();
                // Unity by default reports a collider that holds the origin, at distance 0,
                // whereas the stub passes over it.
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
                float enter = 0, exit = float.PositiveInfinity;
                bool miss = false;
                void Axis(float o, float v, float lo, float hi)
                {
                    if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) miss = true; return; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                Axis(origin.x, d.x, min.x, max.x);
                Axis(origin.y, d.y, min.y, max.y);
                if (miss || enter > exit || enter > distance || enter >= best.distance) continue;
                best = new RaycastHit2D { collider = c, distance = enter };
            }
            return best.collider == null ? default : best;
        }

        /// <summary>One physics step: bodies fall and move, are pushed out of solid colliders, then the messages.</summary>
        internal static void Simulate(float dt)
        {
            var all = Colliders();
            foreach (var rb in EngineHost.Live<Rigidbody2D>().ToList())
            {
                rb.linearVelocity.y += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.linearVelocity * dt);
                foreach (var c in all.Where(c => !c.isTrigger && c.attachedRigidbody == rb))
                    foreach (var o in all.Where(o => !o.isTrigger && o.attachedRigidbody != rb))
                    {
                        var (x, y) = Overlap(c, o);
                        if (x <= 0 || y <= 0) continue;
                        var (p, q) = (c.Box(), o.Box());
                        if (x < y)
                        {
                            float s = p.min.x + p.max.x < q.min.x + q.max.x ? -1 : 1;
                            rb.transform.position += new Vector3(s * x, 0);
                            if (rb.linearVelocity.x * s < 0) rb.linearVelocity.x = 0;
                        }
                        else
                        {
                            float s = p.min.y + p.max.y < q.min.y + q.max.y ? -1 : 1;
                            rb.transform.position += new Vector3(0, s * y);
                            if (rb.linearVelocity.y * s < 0) rb.linearVelocity.y = 0;
                            if (s > 0) // resting on it: friction 0.4 slows the sliding
                            {
                                float slow = 0.4f * -gravity * rb.gravityScale * dt, vx = rb.linearVelocity.x;
                                rb.linearVelocity.x = Math.Abs(vx) <= slow ? 0 : vx - Math.Sign(vx) * slow;
                            }
                        }
                    }
            }
            var touching = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var (x, y) = Overlap(a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (x <= 0 || y <= 0) continue;
                        touching.Add((a, b, true));
                        if (!contacts.Contains((a, b, true))) Both(a, b, "OnTriggerEnter2D");
                        Both(a, b, "OnTriggerStay2D");
                    }
                    else if (x > -0.01f && y > -0.01f)
                    {
                        // No OnCollisionEnter2D is sent when a contact begins, unlike Unity, which
                        // sends it before OnCollisionStay2D.
                        touching.Add((a, b, false));
                        Send(a, "OnCollisionStay2D", new Collision2D { collider = b });
                        Send(b, "OnCollisionStay2D", new Collision2D { collider = a });
                    }
                }
            foreach (var (a, b, trigger) in contacts.Where(p => !touching.Contains(p)).ToList())
                if (trigger) Both(a, b, "OnTriggerExit2D");
                else
                {
                    Send(a, "OnCollisionExit2D", new Collision2D { collider = b });
                    Send(b, "OnCollisionExit2D", new Collision2D { collider = a });
                }
            contacts = touching;
        }

        static void Both(Collider2D a, Collider2D b, string message) { Send(a, message, b); Send(b, message, a); }

        static void Send(Collider2D target, string message, object arg)
        {
            if (target == null || !target.gameObject.activeInHierarchy) return;
            foreach (var m in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (m.awakened && !m.destroyed) EngineHost.Send(m, message, arg);
        }
    }
}
