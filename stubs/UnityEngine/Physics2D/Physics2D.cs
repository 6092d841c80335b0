// Stand-in for Unity's 2D physics (Physics2D, Rigidbody2D, Collider2D, CircleCollider2D, BoxCollider2D,
// Collision2D, ForceMode2D). Plain and repeatable: on each Engine.PhysicsStep the bodies integrate
// gravity, forces and velocity; world circles and axis-aligned boxes (rotation ignored) that overlap
// raise trigger/collision enter, stay (triggers) and exit on both objects, and a collision pushes the
// dynamic bodies apart and reflects their approach speed with a little loss.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    /// <summary>
    /// Every body here moves as a dynamic one with no drag: unlike Unity's Rigidbody2D there is no
    /// body type, so nothing is kinematic or static, and spin is never slowed by Unity's default
    /// angular drag of 0.05.
    /// </summary>
    public class Rigidbody2D : Component
    {
        static Rigidbody2D() { Physics2D.Subscribe(); }

        public Vector2 velocity;
        public float angularVelocity; // degrees per second
        public float gravityScale = 1f;
        public float mass = 1f;

        internal Vector2 force;
        internal float torque;

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            // The lever arm is taken from the transform's position; Unity takes it from the body's
            // world centre of mass, which need not lie there.
            Vector2 arm = position - (Vector2)transform.position;
            float torque = arm.x * force.y - arm.y * force.x;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
            AddTorque(torque, mode);
        }

        // Torque in newton-metres about z; angularVelocity is kept in degrees per second.
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / Inertia() * Mathf.Rad2Deg;
            else this.torque += torque;
        }

        // Rotational inertia of the body's own collider shape about its centre.
        internal float Inertia()
        {
            // Only a circle or box collider on the body's own object counts, the circle first, and
            // with neither the inertia is just the mass; Unity derives inertia from all colliders
            // attached to the body, children included.
            Vector3 s = transform.lossyScale;
            CircleCollider2D circle = GetComponent<CircleCollider2D>();
            if (circle != null) { float r = circle.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); return Mathf.Max(mass * r * r / 2f, 1e-4f); }
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            if (box != null) { float w = box.size.x * s.x, h = box.size.y * s.y; return Mathf.Max(mass * (w * w + h * h) / 12f, 1e-4f); }
            return mass;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        static Collider2D() { Physics2D.Subscribe(); }

        public bool isTrigger;

        // The body the collider moves with: on its object or the nearest parent.
        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        /// <summary>
        /// No collider offset exists here: the shape is centred on its transform, whereas Unity's
        /// Collider2D.offset can shift it.
        /// </summary>
        internal Vector2 WorldCenter() { return transform.position; }

        internal abstract bool Contains(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }

        internal override bool Contains(Vector2 point) { return (point - WorldCenter()).magnitude <= WorldRadius(); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 WorldHalfSize()
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2f;
        }

        internal override bool Contains(Vector2 point)
        {
            Vector2 d = point - WorldCenter(), h = WorldHalfSize();
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }
    }

    /// <summary>
    /// Only the other object is carried; Unity's Collision2D also gives the colliders, rigidbodies,
    /// contact points and relative velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Share of the approach speed a collision gives back (the rest is lost).
        const float Bounce = 0.8f;
        const float VelocityThreshold = 1f;
        // A touching pair stays in contact while it is less than this far apart.
        const float Skin = 0.01f;
        const int IgnoreRaycastLayer = 2;

        static readonly bool[,] ignored = new bool[32, 32];
        static bool subscribed;
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>(new PairComparer());
        static HashSet<Rigidbody2D> simulated = new HashSet<Rigidbody2D>(ReferenceEqualityComparer.Instance);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (Live(c) && c.gameObject.layer != IgnoreRaycastLayer && c.Contains(point)) return c;
            return null;
        }

        internal static void Subscribe()
        {
            if (subscribed) return;
            subscribed = true;
            Engine.PhysicsStep += Step;
        }

        static bool Live(Collider2D c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        static void Step(float dt)
        {
            // Bodies: a body whose object went inactive loses its motion, as Unity rebuilds it on activation.
            var bodies = new HashSet<Rigidbody2D>(ReferenceEqualityComparer.Instance);
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body != null && body.gameObject.activeInHierarchy) bodies.Add(body);
            foreach (Rigidbody2D gone in simulated)
                if (gone != null && !bodies.Contains(gone)) { gone.velocity = Vector2.zero; gone.angularVelocity = 0f; gone.force = Vector2.zero; gone.torque = 0f; }
            simulated = bodies;
            foreach (Rigidbody2D body in bodies) Integrate(body, dt);

            // Contacts.
            var live = new List<(Collider2D, Rigidbody2D)>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) if (Live(c)) live.Add((c, c.Body()));
            var now = new Dictionary<(Collider2D, Collider2D), bool>(new PairComparer());
            var messages = new List<(Collider2D self, Collider2D other, string message, object arg)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    Pair(live[i].Item1, live[i].Item2, live[j].Item1, live[j].Item2, now, messages);
            foreach (var pair in contacts)
            {
                if (now.ContainsKey(pair.Key)) continue;
                Collider2D a = pair.Key.Item1, b = pair.Key.Item2;
                // A destroyed or deactivated object leaves its contacts without an exit.
                if (a == null || b == null || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                if (pair.Value) { messages.Add((a, b, "OnTriggerExit2D", b)); messages.Add((b, a, "OnTriggerExit2D", a)); }
                else { messages.Add((a, b, "OnCollisionExit2D", new Collision2D { gameObject = b.gameObject })); messages.Add((b, a, "OnCollisionExit2D", new Collision2D { gameObject = a.gameObject })); }
            }
            contacts = now;
            foreach (var m in messages)
                if (m.self != null && m.other != null && m.self.gameObject.activeInHierarchy)
                    m.self.gameObject.SendMessage(m.message, m.arg, SendMessageOptions.DontRequireReceiver);
        }

        static void Integrate(Rigidbody2D body, float dt)
        {
            body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
            if (body.torque != 0f) body.angularVelocity += body.torque / body.Inertia() * Mathf.Rad2Deg * dt;
            body.force = Vector2.zero;
            body.torque = 0f;
            Transform t = body.transform;
            Vector3 p = t.position;
            if (body.velocity != Vector2.zero) t.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
            if (body.angularVelocity != 0f)
            {
                Vector3 e = t.eulerAngles;
                t.eulerAngles = new Vector3(e.x, e.y, e.z + body.angularVelocity * dt);
            }
        }

        static void Pair(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb,
            Dictionary<(Collider2D, Collider2D), bool> now, List<(Collider2D, Collider2D, string, object)> messages)
        {
            if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) return;
            if (ignored[a.gameObject.layer, b.gameObject.layer]) return;
            bool trigger = a.isTrigger || b.isTrigger;
            float invA = ra != null ? 1f / ra.mass : 0f;
            float invB = rb != null ? 1f / rb.mass : 0f;

            Vector2 normal; // from a towards b
            float depth = Depth(a, b, out normal);
            bool before = contacts.TryGetValue((a, b), out bool wasTrigger) && wasTrigger == trigger;
            if (depth <= (before && !trigger ? -Skin : 0f)) return;
            now[(a, b)] = trigger;

            if (trigger)
            {
                string message = before ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                messages.Add((a, b, message, b));
                messages.Add((b, a, message, a));
                return;
            }
            // No OnCollisionStay2D is ever sent, though Unity sends it on each step a collision
            // lasts.
            if (!before) { messages.Add((a, b, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject })); messages.Add((b, a, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject })); }
            if (depth <= 0f) return;
            // Push apart along the normal, shared by inverse mass; then reflect the approach speed.
            float share = depth / (invA + invB);
            if (ra != null) ra.transform.position -= (Vector3)(normal * share * invA);
            if (rb != null) rb.transform.position += (Vector3)(normal * share * invB);
            Vector2 va = ra != null ? ra.velocity : Vector2.zero, vb = rb != null ? rb.velocity : Vector2.zero;
            float approach = Vector2.Dot(vb - va, normal);
            if (approach >= 0f) return;
            // Slow contacts do not bounce (Unity's velocityThreshold, 1 m/s).
            float bounce = -approach > VelocityThreshold ? Bounce : 0f;
            // Every collision uses bounciness 0.8 and no friction, where Unity's default material
            // has bounciness 0 and friction 0.4, so bodies rebound here where in Unity they would
            // not.
            float impulse = -(1f + bounce) * approach / (invA + invB);
            if (ra != null) ra.velocity -= normal * impulse * invA;
            if (rb != null) rb.velocity += normal * impulse * invB;
        }


        // Penetration depth of a and b (negative: their gap) and the contact normal from a to b.
        static float Depth(Collider2D a, Collider2D b, out Vector2 normal)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = cb.WorldCenter() - ca.WorldCenter();
                float dist = d.magnitude;
                normal = dist > 1e-6f ? d / dist : Vector2.up;
                return ca.WorldRadius() + cb.WorldRadius() - dist;
            }
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 d = bb.WorldCenter() - ba.WorldCenter(), h = ba.WorldHalfSize() + bb.WorldHalfSize();
                float ox = h.x - Mathf.Abs(d.x), oy = h.y - Mathf.Abs(d.y);
                if (ox < oy) { normal = new Vector2(d.x >= 0f ? 1f : -1f, 0f); return ox; }
                normal = new Vector2(0f, d.y >= 0f ? 1f : -1f);
                return oy;
            }
            if (a is BoxCollider2D)
            {
                float depth = Depth(b, a, out normal);
                normal = -normal;
                return depth;
            }
            return CircleBox((CircleCollider2D)a, (BoxCollider2D)b, out normal);
        }

        static float CircleBox(CircleCollider2D circle, BoxCollider2D box, out Vector2 normal)
        {
            Vector2 c = circle.WorldCenter(), center = box.WorldCenter(), h = box.WorldHalfSize();
            Vector2 d = c - center;
            float r = circle.WorldRadius();
            if (Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y)
            {
                // Centre inside the box: leave by the nearest side.
                float ox = h.x - Mathf.Abs(d.x), oy = h.y - Mathf.Abs(d.y);
                if (ox < oy) { normal = new Vector2(d.x >= 0f ? -1f : 1f, 0f); return r + ox; }
                normal = new Vector2(0f, d.y >= 0f ? -1f : 1f);
                return r + oy;
            }
            Vector2 closest = center + new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
            Vector2 toBox = closest - c;
            float dist = toBox.magnitude;
            normal = dist > 1e-6f ? toBox / dist : Vector2.up;
            return r - dist;
        }

        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y)
            {
                return (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2))
                    || (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            }

            public int GetHashCode((Collider2D, Collider2D) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
        }
    }
}
