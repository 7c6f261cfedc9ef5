// Plain stand-in for the Unity engine, written from what these scripts call: 2D physics with
// axis-aligned boxes (rotation and scale ignored), and a navmesh agent with no navmesh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        internal Vector2? moveTo;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        // Degrees about z; setting it turns the transform.
        public float rotation
        {
            get => transform.angle;
            set => transform.angle = value;
        }

        public void MovePosition(Vector2 position) => moveTo = position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal Vector2 center => transform.position;
        internal Vector2 extents => this is BoxCollider2D box ? box.size * 0.5f : Vector2.zero;

        // The body on its own object or its nearest ancestor.
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<T> Live<T>() where T : Component => Engine.Active<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();

        // Overlap depth on each axis; both positive when the boxes overlap.
        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = a.center - b.center, e = a.extents + b.extents;
            return new Vector2(e.x - Math.Abs(d.x), e.y - Math.Abs(d.y));
        }

        // Moves bodies, then sends enter messages for new overlaps and pushes bodies out of walls.
        internal static void Step(float dt)
        {
            foreach (var body in Live<Rigidbody2D>())
            {
                body.position = body.moveTo ?? body.position + body.velocity * dt;
                body.moveTo = null;
                body.rotation += body.angularVelocity * dt;
            }
            var colliders = Live<Collider2D>();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    Vector2 depth = Overlap(a, b);
                    if (ra == rb || depth.x <= 1e-5f || depth.y <= 1e-5f) continue;
                    touching.Add((a, b));
                    bool entered = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!entered) continue;
                        Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    if (entered)
                    {
                        Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                    if (ra == null) PushOut(rb, b, a, -1);
                    else if (rb == null) PushOut(ra, a, b, 1);
                }
            contacts = touching;
        }

        // Moves the body out of the wall along the axis of least overlap and reflects its velocity there.
        static void PushOut(Rigidbody2D body, Collider2D mover, Collider2D wall, int sign)
        {
            Vector2 depth = Overlap(mover, wall), away = mover.center - wall.center;
            if (depth.x < depth.y)
            {
                float s = away.x < 0 ? -1 : 1;
                body.position += new Vector2(s * depth.x, 0);
                if (body.velocity.x * s < 0) body.velocity.x = -body.velocity.x;
            }
            else
            {
                float s = away.y < 0 ? -1 : 1;
                body.position += new Vector2(0, s * depth.y);
                if (body.velocity.y * s < 0) body.velocity.y = -body.velocity.y;
            }
        }

        // The nearest box the ray enters, triggers included. As in Unity, a box that holds the origin
        // is hit there at once, with the normal facing back along the ray.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (var c in Live<Collider2D>())
            {
                Vector2 lo = c.center - c.extents, hi = c.center + c.extents;
                if (origin.x >= lo.x - 1e-4f && origin.x <= hi.x + 1e-4f && origin.y >= lo.y - 1e-4f && origin.y <= hi.y + 1e-4f)
                    return new RaycastHit2D { collider = c, point = origin, normal = -d };
                if (!Slab(origin.x, d.x, lo.x, hi.x, out float nearX, out float farX)
                    || !Slab(origin.y, d.y, lo.y, hi.y, out float nearY, out float farY)) continue;
                float near = Math.Max(nearX, nearY);
                if (near < 0 || near > Math.Min(farX, farY) || near > distance) continue;
                Vector2 normal = nearX > nearY ? new Vector2(-Math.Sign(d.x), 0) : new Vector2(0, -Math.Sign(d.y));
                hit = new RaycastHit2D { collider = c, point = origin + d * near, normal = normal };
                distance = near;
            }
            return hit;
        }

        // Where the ray is between the two sides on one axis.
        static bool Slab(float o, float d, float lo, float hi, out float near, out float far)
        {
            near = float.NegativeInfinity;
            far = float.PositiveInfinity;
            if (d == 0) return o > lo && o < hi;
            near = Math.Min((lo - o) / d, (hi - o) / d);
            far = Math.Max((lo - o) / d, (hi - o) / d);
            return true;
        }

        // A collider on the mask whose box lies within radius of point, or null.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Live<Collider2D>().FirstOrDefault(c =>
            {
                Vector2 d = c.center - point, e = c.extents;
                float dx = Math.Max(Math.Abs(d.x) - e.x, 0), dy = Math.Max(Math.Abs(d.y) - e.y, 0);
                return ((1 << c.gameObject.layer) & layerMask) != 0 && dx * dx + dy * dy <= radius * radius;
            });
    }
}

namespace UnityEngine.AI
{
    // No navmesh: the agent moves straight toward its destination, through walls.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateRotation, updateUpAxis;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            Vector2 d = (Vector2)destination.Value - (Vector2)transform.position;
            float step = speed * Time.deltaTime;
            transform.position = d.magnitude <= step ? destination.Value : transform.position + (Vector3)(d.normalized * step);
        }
    }
}
