// Stand-in for UnityEngine: 2D physics. Colliders answer distance queries from their shape and transform; casts march
// along the ray by those distances. Rigidbody2D moves by its velocity in fixed steps (no gravity), bounces off solid
// colliders and raises OnTriggerEnter2D when it starts to overlap a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();

        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        public Collider2D() { all.Add(this); }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal bool Active => Alive(this) && enabled && gameObject.activeInHierarchy;

        /// <summary>World distance from p to the shape (0 inside) and the nearest point of the shape.</summary>
        internal virtual float DistanceTo(Vector2 p, out Vector2 nearest)
        {
            nearest = transform.TransformPoint(offset);
            return Vector2.Distance(p, nearest);
        }

        internal float DistanceTo(Vector2 p) => DistanceTo(p, out _);

        internal virtual bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D) return other.Overlaps(this);
            return DistanceTo(other.transform.TransformPoint(other.offset)) <= 0f || other.DistanceTo(transform.TransformPoint(offset)) <= 0f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override float DistanceTo(Vector2 p, out Vector2 nearest)
        {
            Vector2 local = (Vector2)transform.InverseTransformPoint(p) - offset;
            Vector2 clamped = new Vector2(Mathf.Clamp(local.x, -size.x * 0.5f, size.x * 0.5f), Mathf.Clamp(local.y, -size.y * 0.5f, size.y * 0.5f));
            nearest = transform.TransformPoint(clamped + offset);
            return clamped == local ? 0f : Vector2.Distance(p, nearest);
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (base.Overlaps(other)) return true;
            for (int i = 0; i < 4; i++)
            {
                Vector2 corner = offset + new Vector2((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f) * size;
                if (other.DistanceTo(transform.TransformPoint(corner)) <= 0f) return true;
            }
            return false;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        private float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        internal override float DistanceTo(Vector2 p, out Vector2 nearest)
        {
            Vector2 c = transform.TransformPoint(offset);
            float d = Vector2.Distance(p, c), r = WorldRadius;
            nearest = d > r && d > 0f ? c + (p - c) / d * r : p;
            return Math.Max(0f, d - r);
        }

        internal override bool Overlaps(Collider2D other) => other.DistanceTo(transform.TransformPoint(offset)) <= WorldRadius;
    }

    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();

        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }

        static Rigidbody2D() { Engine.Tick += Physics2D.Simulate; }

        public Rigidbody2D() { all.Add(this); }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        private const int DefaultRaycastLayers = ~(1 << 2);
        private static float simulatedTime;
        private static readonly HashSet<(Collider2D, Collider2D)> triggering = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Candidates(int layerMask)
        {
            Collider2D.all.RemoveAll(c => !Object.Alive(c));
            return Collider2D.all.FindAll(c => c.Active && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
            => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, 0f, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : default;
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
            => Cast(origin, radius, direction, distance, DefaultRaycastLayers).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
            => Candidates(DefaultRaycastLayers).FindAll(c => c.DistanceTo(point) <= radius).ToArray();

        private static List<RaycastHit2D> Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            List<float> depths = new List<float>();
            foreach (Collider2D c in Candidates(layerMask))
            {
                float t = 0f;
                for (int i = 0; i < 256; i++)
                {
                    float gap = c.DistanceTo(origin + dir * t, out Vector2 nearest) - radius;
                    if (gap <= 1e-5f)
                    {
                        hits.Add(new RaycastHit2D { collider = c, point = t == 0f && radius == 0f ? origin : nearest, distance = t });
                        depths.Add(c.transform.position.z);
                        break;
                    }
                    if (dir == Vector2.zero || t + gap > distance || t > 1e6f) break;
                    t += gap;
                }
            }
            int[] order = new int[hits.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (a, b) => hits[a].distance != hits[b].distance ? hits[a].distance.CompareTo(hits[b].distance) : depths[a].CompareTo(depths[b]));
            return new List<RaycastHit2D>(Array.ConvertAll(order, i => hits[i]));
        }

        internal static void Simulate()
        {
            if (Time.time < simulatedTime) simulatedTime = Time.time;
            float dt = Time.fixedDeltaTime;
            while (simulatedTime + dt <= Time.time)
            {
                simulatedTime += dt;
                Step(dt);
            }
        }

        private static void Step(float dt)
        {
            Rigidbody2D.all.RemoveAll(b => !Object.Alive(b));
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<Collider2D> colliders = Candidates(-1);
            foreach (Rigidbody2D b in Rigidbody2D.all.ToArray())
            {
                if (!Object.Alive(b) || !b.gameObject.activeInHierarchy) continue;
                // A kinematic body is never moved by its velocity in this stub, whereas a
                // kinematic Rigidbody2D in Unity still moves by the velocity it is given.
                if (!b.isKinematic) b.transform.position += (Vector3)(b.velocity * dt);
                foreach (Collider2D own in b.GetComponentsInChildren<Collider2D>())
                {
                    if (!own.Active) continue;
                    foreach (Collider2D other in colliders)
                    {
                        if (other.attachedRigidbody == b || !own.Overlaps(other)) continue;
                        if (own.isTrigger || other.isTrigger)
                        {
                            now.Add((own, other));
                            // Only entering is reported: unlike Unity, this stub never sends
                            // OnTriggerStay2D or OnTriggerExit2D.
                            if (!triggering.Contains((own, other)) && !triggering.Contains((other, own))) Enter(own, other);
                        }
                        else if (!b.isKinematic) Bounce(b, own, other);
                    }
                }
            }
            triggering.Clear();
            triggering.UnionWith(now);
        }

        private static void Bounce(Rigidbody2D b, Collider2D own, Collider2D other)
        {
            Vector2 c = own.transform.TransformPoint(own.offset);
            other.DistanceTo(c, out Vector2 nearest);
            Vector2 n = (c - nearest).normalized;
            if (n == Vector2.zero) n = (c - (Vector2)other.transform.position).normalized;
            float into = Vector2.Dot(b.velocity, n);
            // The velocity is mirrored in full, as if the bodies were perfectly bouncy, and no
            // OnCollisionEnter2D is sent. In Unity, the default physics material has no
            // bounciness, and Unity raises collision messages.
            if (into < 0f) b.velocity -= 2f * into * n;
        }

        private static void Enter(Collider2D a, Collider2D b)
        {
            foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>()) if (Object.Alive(mb)) mb.Send("OnTriggerEnter2D", b);
            foreach (MonoBehaviour mb in b.GetComponents<MonoBehaviour>()) if (Object.Alive(mb)) mb.Send("OnTriggerEnter2D", a);
        }
    }
}
