// Stand-in for UnityEngine.Physics2D: bodies move by velocity, overlapping colliders get trigger/collision messages, queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        private struct Contact
        {
            public Collider2D a;
            public Collider2D b;
            public bool trigger;
        }

        private const int IgnoreRaycastLayer = 2;

        private static readonly HashSet<int> s_ignoredLayerPairs = new HashSet<int>();
        private static Dictionary<long, Contact> s_contacts = new Dictionary<long, Contact>();

        // The layer collision matrix of the project settings: colliders on these two layers never meet.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int pair = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) s_ignoredLayerPairs.Add(pair); else s_ignoredLayerPairs.Remove(pair);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            var circle = new Shape2D { center = point, radius = radius, circle = true };
            var found = new List<Collider2D>();
            foreach (Collider2D c in ActiveColliders())
                if (((1 << c.gameObject.layer) & layerMask) != 0 && Touch(circle, c.WorldShape(), out _, out _))
                    found.Add(c);
            return found.ToArray();
        }

        // Every collider on the ray within distance (all layers but Ignore Raycast), nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            if (dir == Vector2.zero) return hits.ToArray();
            foreach (Collider2D c in ActiveColliders())
            {
                if (c.gameObject.layer == IgnoreRaycastLayer) continue;
                if (Ray(origin, dir, c.WorldShape(), out float t, out Vector2 normal) && t <= distance)
                    hits.Add(new RaycastHit2D(c, origin + dir * t, normal, t));
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        // One physics step, run by the Engine each frame before Update.
        internal static void Simulate(float dt)
        {
            // One step per call covers the whole dt, whereas Unity steps physics at a fixed
            // timestep, zero or more times a frame, after FixedUpdate.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.simulated || !body.gameObject.activeInHierarchy) continue;
                Transform t = body.transform;
                // Velocity alone moves a body, with no gravity, drag or mass, whereas a Unity
                // Rigidbody2D also falls under Physics2D.gravity times its gravityScale.
                t.position = t.position + (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0f) t.rotation = Quaternion.Euler(0f, 0f, body.angularVelocity * dt) * t.rotation;
            }

            List<Collider2D> colliders = ActiveColliders();
            var now = new Dictionary<long, Contact>();
            var events = new List<Action>();
            for (int i = 0; i < colliders.Count; ++i)
            {
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.id > b.id) (a, b) = (b, a);
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA != null && bodyA == bodyB) continue;
                    int la = a.gameObject.layer, lb = b.gameObject.layer;
                    if (s_ignoredLayerPairs.Contains(Math.Min(la, lb) * 32 + Math.Max(la, lb))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Two colliders with no body still meet here when one is a trigger, whereas
                    // Unity needs a Rigidbody2D on at least one side for any contact message.
                    if (!trigger && bodyA == null && bodyB == null) continue;
                    if (!Touch(a.WorldShape(), b.WorldShape(), out Vector2 point, out Vector2 normal)) continue;

                    long key = ((long)a.id << 32) | (uint)b.id;
                    now[key] = new Contact { a = a, b = b, trigger = trigger };
                    // A pair that was already touching sends nothing, so Unity's per-step
                    // OnTriggerStay2D and OnCollisionStay2D never come, and the exit loop below
                    // sends OnTriggerExit2D only, never OnCollisionExit2D.
                    if (s_contacts.ContainsKey(key)) continue;
                    if (trigger)
                    {
                        events.Add(() => Send(a, "OnTriggerEnter2D", b));
                        events.Add(() => Send(b, "OnTriggerEnter2D", a));
                    }
                    else
                    {
                        Bounce(bodyA, normal);
                        Bounce(bodyB, -normal);
                        var contacts = new[] { new ContactPoint2D(point) };
                        events.Add(() => Send(a, "OnCollisionEnter2D", new Collision2D(b, contacts)));
                        events.Add(() => Send(b, "OnCollisionEnter2D", new Collision2D(a, contacts)));
                    }
                }
            }
            foreach (KeyValuePair<long, Contact> old in s_contacts)
            {
                Contact c = old.Value;
                if (!c.trigger || now.ContainsKey(old.Key) || c.a == null || c.b == null) continue;
                events.Add(() => Send(c.a, "OnTriggerExit2D", c.b));
                events.Add(() => Send(c.b, "OnTriggerExit2D", c.a));
            }
            s_contacts = now;
            foreach (Action send in events) send();
        }

        private static void Send(Collider2D to, string message, object arg)
        {
            if (to != null && to.gameObject.activeInHierarchy) to.gameObject.Broadcast(message, arg);
        }

        // A body that runs into a collider bounces off it (the game's bullets rebound from walls and zombies).
        private static void Bounce(Rigidbody2D body, Vector2 normal)
        {
            if (body == null) return;
            float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
            // Velocity along the normal is reflected in full, and overlapping shapes are left
            // where they are; Unity's default physics material has zero bounciness, and its solver
            // pushes overlapping bodies apart.
            if (into < 0f) body.velocity = body.velocity - 2f * into * normal;
        }

        private static List<Collider2D> ActiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                Rigidbody2D body = c.attachedRigidbody;
                if (body == null || body.simulated) list.Add(c);
            }
            return list;
        }

        // Whether two shapes overlap; the contact point, and the normal pointing from b towards a.
        private static bool Touch(Shape2D a, Shape2D b, out Vector2 point, out Vector2 normal)
        {
            if (a.circle && b.circle)
            {
                Vector2 d = a.center - b.center;
                float dist = d.magnitude;
                normal = dist > 1e-6f ? d / dist : Vector2.up;
                point = b.center + normal * b.radius;
                return dist < a.radius + b.radius;
            }
            if (a.circle) return CircleBox(a, b, out point, out normal);
            if (b.circle)
            {
                bool hit = CircleBox(b, a, out point, out normal);
                normal = -normal;
                return hit;
            }
            Vector2 delta = a.center - b.center;
            float ox = a.half.x + b.half.x - Math.Abs(delta.x), oy = a.half.y + b.half.y - Math.Abs(delta.y);
            normal = LeastPenetration(delta, ox, oy);
            point = new Vector2(
                (Math.Max(a.center.x - a.half.x, b.center.x - b.half.x) + Math.Min(a.center.x + a.half.x, b.center.x + b.half.x)) * 0.5f,
                (Math.Max(a.center.y - a.half.y, b.center.y - b.half.y) + Math.Min(a.center.y + a.half.y, b.center.y + b.half.y)) * 0.5f);
            return ox > 0f && oy > 0f;
        }

        private static bool CircleBox(Shape2D circle, Shape2D box, out Vector2 point, out Vector2 normal)
        {
            point = new Vector2(
                Mathf.Clamp(circle.center.x, box.center.x - box.half.x, box.center.x + box.half.x),
                Mathf.Clamp(circle.center.y, box.center.y - box.half.y, box.center.y + box.half.y));
            Vector2 d = circle.center - point;
            float dist = d.magnitude;
            if (dist > 1e-6f)
                normal = d / dist;
            else
            {
                Vector2 delta = circle.center - box.center;
                normal = LeastPenetration(delta, circle.radius + box.half.x - Math.Abs(delta.x), circle.radius + box.half.y - Math.Abs(delta.y));
            }
            return dist < circle.radius;
        }

        private static Vector2 LeastPenetration(Vector2 delta, float overlapX, float overlapY) =>
            overlapX < overlapY ? new Vector2(delta.x < 0f ? -1f : 1f, 0f) : new Vector2(0f, delta.y < 0f ? -1f : 1f);

        // Distance along the unit ray to the shape; 0, facing back along the ray, when it starts inside.
        private static bool Ray(Vector2 origin, Vector2 dir, Shape2D s, out float t, out Vector2 normal)
        {
            normal = -dir;
            if (s.circle)
            {
                Vector2 m = origin - s.center;
                float b = m.x * dir.x + m.y * dir.y, c = m.x * m.x + m.y * m.y - s.radius * s.radius;
                t = 0f;
                if (c <= 0f) return true;
                float disc = b * b - c;
                if (disc < 0f || b > 0f) return false;
                t = -b - (float)Math.Sqrt(disc);
                normal = (origin + dir * t - s.center) / s.radius;
                return true;
            }
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector2 enter = Vector2.zero;
            for (int axis = 0; axis < 2; ++axis)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                float lo = (axis == 0 ? s.center.x : s.center.y) - (axis == 0 ? s.half.x : s.half.y);
                float hi = lo + 2f * (axis == 0 ? s.half.x : s.half.y);
                if (Math.Abs(d) < 1e-9f)
                {
                    t = 0f;
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    enter = axis == 0 ? new Vector2(d > 0f ? -1f : 1f, 0f) : new Vector2(0f, d > 0f ? -1f : 1f);
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = Math.Max(near, 0f);
            if (far < near || far < 0f) return false;
            if (near > 0f) normal = enter;
            return true;
        }
    }
}
