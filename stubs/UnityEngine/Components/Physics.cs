// Stand-in for UnityEngine: 3D physics. Box colliders are oriented boxes from their transform; rigidbodies are moved
// in fixed steps on the frame loop by their velocity and the forces added (no gravity: the game pushes its dice itself),
// pushed out of other colliders, turned to rest flat on a face, and put to sleep when still. Raycasts test the boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        public bool enabled { get; set; } = true;

        public Collider() { all.Add(this); }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal bool Active => Alive(this) && enabled && gameObject.activeInHierarchy;

        /// <summary>
        /// A collider that is not a box has zero half-size here, so it collides and is hit as a
        /// single point, unlike Unity, where each collider type keeps its own shape.
        /// </summary>
        internal virtual void GetBox(out Vector3 center, out Quaternion rotation, out Vector3 half)
        {
            center = transform.position; rotation = transform.rotation; half = Vector3.zero;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetBox(out Vector3 c, out Quaternion rotation, out Vector3 half)
        {
            c = transform.TransformPoint(center);
            rotation = transform.rotation;
            Vector3 s = transform.lossyScale;
            half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();

        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        /// <summary>
        /// Only stored: each body moves in plain fixed steps here, so a fast body can pass through
        /// a thin collider under any mode, where Unity's continuous modes would catch it.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        [NonSerialized] internal Vector3 angularVelocity, force, torque;
        [NonSerialized] internal bool sleeping;
        [NonSerialized] internal float stillTime;
        [NonSerialized] private Vector3 linearVelocity;

        static Rigidbody() { Engine.Tick += Physics.Simulate; }

        public Rigidbody() { all.Add(this); }

        public Vector3 velocity { get => linearVelocity; set { linearVelocity = value; sleeping = false; } }

        public bool IsSleeping() => sleeping;

        public void AddForce(Vector3 f) { force += f; if (f != Vector3.zero) sleeping = false; }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); sleeping = false; }
    }

    public static class Physics
    {
        private const float Skin = 0.01f;
        private static float simulatedTime;
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            foreach (Collider c in Collider.all.ToArray())
            {
                if (!c.Active || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.GetBox(out Vector3 center, out Quaternion rot, out Vector3 half);
                Quaternion inv = Quaternion.Inverse(rot);
                Vector3 o = inv * (origin - center), d = inv * dir;
                if (RayBox(o, d, half, out float t) && t <= maxDistance) return true;
            }
            return false;
        }

        private static bool RayBox(Vector3 o, Vector3 d, Vector3 half, out float hit)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            hit = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = Get(o, i), di = Get(d, i), hi = Get(half, i);
                if (Math.Abs(di) < 1e-8f) { if (oi < -hi || oi > hi) return false; continue; }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMax < tMin || tMin < 0f) return false;
            hit = tMin;
            return true;
        }

        private static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        /// <summary>
        /// Runs as many fixed steps as it takes to reach Time.time, with no per-frame cap like the
        /// one Unity gets from Time.maximumDeltaTime.
        /// </summary>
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
            Rigidbody.all.RemoveAll(b => !Object.Alive(b));
            Collider.all.RemoveAll(c => !Object.Alive(c));
            foreach (Rigidbody b in Rigidbody.all.ToArray())
            {
                if (b.isKinematic || !b.gameObject.activeInHierarchy) { b.force = b.torque = Vector3.zero; continue; }
                if (b.sleeping) continue;
                float m = Math.Max(b.mass, 1e-4f);
                Vector3 v = (b.velocity + b.force / m * dt) * (1f / (1f + b.drag * dt));
                // Angular drag is fixed at 0.05, Unity's default angularDrag, and cannot be set;
                // torque uses one averaged inertia instead of Unity's per-axis inertia tensor.
                b.angularVelocity = (b.angularVelocity + b.torque / (m * Inertia(b)) * dt) * (1f / (1f + 0.05f * dt));
                b.force = b.torque = Vector3.zero;
                b.transform.position += v * dt;
                float w = b.angularVelocity.magnitude;
                if (w > 1e-6f) b.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, b.angularVelocity / w) * b.transform.rotation;
                b.velocity = v;
            }
            Collide(dt);
            foreach (Rigidbody b in Rigidbody.all.ToArray())
            {
                if (b.isKinematic || b.sleeping) continue;
                // A body sleeps after its speed and spin both stay under 0.1 for 0.1 s; Unity
                // instead compares mass-normalised kinetic energy with Rigidbody.sleepThreshold.
                bool still = b.velocity.sqrMagnitude < 0.01f && b.angularVelocity.sqrMagnitude < 0.01f;
                b.stillTime = still ? b.stillTime + dt : 0f;
                if (b.stillTime >= 0.1f) { b.velocity = Vector3.zero; b.angularVelocity = Vector3.zero; b.sleeping = true; }
            }
        }

        /// <summary>Moment of inertia per unit mass of the body's box (a solid box about its centre, averaged over the axes).</summary>
        private static float Inertia(Rigidbody b)
        {
            BoxCollider box = b.GetComponentInChildren<BoxCollider>();
            if (box == null) return 1f;
            box.GetBox(out _, out _, out Vector3 h);
            return Math.Max(1e-4f, 4f * h.sqrMagnitude / 18f);
        }

        private static void Collide(float dt)
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> active = Collider.all.FindAll(c => c.Active);
            for (int i = 0; i < active.Count; i++)
            {
                Rigidbody bi = Moving(active[i]);
                for (int j = i + 1; j < active.Count; j++)
                {
                    Rigidbody bj = Moving(active[j]);
                    if ((bi == null && bj == null) || (bi != null && bi == bj)) continue;
                    Collider a = bi != null ? active[i] : active[j], s = bi != null ? active[j] : active[i];
                    Rigidbody ba = bi ?? bj, bs = bi != null ? bj : null;
                    if (!Penetration(a, s, out Vector3 n, out float depth)) continue;
                    now.Add((active[i], active[j]));
                    Vector3 relative = ba.velocity - (bs != null ? bs.velocity : Vector3.zero);
                    if (!ba.sleeping || (bs != null && !bs.sleeping)) Resolve(a, s, ba, bs, n, depth, dt);
                    if (!touching.Contains((active[i], active[j])))
                    {
                        Notify(a, s, relative);
                        Notify(s, a, -relative);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        private static Rigidbody Moving(Collider c)
        {
            Rigidbody b = c.attachedRigidbody;
            return b != null && !b.isKinematic ? b : null;
        }

        private static bool Penetration(Collider moving, Collider other, out Vector3 normal, out float depth, float skin = Skin)
        {
            moving.GetBox(out Vector3 ca, out Quaternion ra, out Vector3 ha);
            other.GetBox(out Vector3 cb, out Quaternion rb, out Vector3 hb);
            Vector3[] axesA = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
            Vector3[] axesB = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
            normal = Vector3.zero;
            depth = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                Vector3 u = axesB[i];
                float reach = Math.Abs(Vector3.Dot(u, axesA[0])) * ha.x + Math.Abs(Vector3.Dot(u, axesA[1])) * ha.y + Math.Abs(Vector3.Dot(u, axesA[2])) * ha.z;
                float d = Vector3.Dot(ca - cb, u);
                float overlap = reach + Get(hb, i) - Math.Abs(d);
                if (overlap <= -skin) return false;
                if (overlap < depth) { depth = overlap; normal = d >= 0f ? u : -u; }
            }
            return true;
        }

        private static void Resolve(Collider ca, Collider cs, Rigidbody a, Rigidbody other, Vector3 n, float depth, float dt)
        {
            const float restitution = 0.2f;
            if (other != null)
            {
                if (depth > 0f)
                {
                    a.transform.position += n * (depth * 0.5f);
                    other.transform.position -= n * (depth * 0.5f);
                }
                float vn = Vector3.Dot(a.velocity - other.velocity, n);
                if (vn < 0f)
                {
                    float ma = Math.Max(a.mass, 1e-4f), mb = Math.Max(other.mass, 1e-4f);
                    float j = -(1f + restitution) * vn / (1f / ma + 1f / mb);
                    a.velocity += n * (j / ma);
                    other.velocity -= n * (j / mb);
                }
                return;
            }
            if (depth > 0f) a.transform.position += n * depth;
            Vector3 v = a.velocity;
            float into = Vector3.Dot(v, n);
            Vector3 tangent = v - into * n;
            if (into < -1f)
            {
                ca.GetBox(out _, out _, out Vector3 half);
                a.angularVelocity += Vector3.Cross(n, tangent) * (0.5f / Math.Max(0.01f, half.magnitude));
            }
            // Bounce is a fixed 0.2 restitution, used only when hitting faster than 1 unit/s, and
            // sliding loses a fixed share each step; Unity takes bounce and friction from the
            // colliders' physic materials.
            if (into < 0f) v -= (into < -1f ? 1f + restitution : 1f) * into * n;
            a.velocity = v - tangent * Math.Min(1f, 5f * dt);
            a.angularVelocity *= 1f - Math.Min(1f, 3f * dt);
            if (Settle(a, n, dt) && Penetration(ca, cs, out Vector3 n2, out float d2, 1f) && n2 == n) a.transform.position += n * d2;
        }

        /// <summary>Turns a slow body resting on a surface toward lying flat on its nearest face; true if it turned.</summary>
        private static bool Settle(Rigidbody b, Vector3 n, float dt)
        {
            if (b.velocity.sqrMagnitude > 4f || b.angularVelocity.sqrMagnitude > 4f) return false;
            Quaternion rot = b.transform.rotation;
            Vector3[] faces = { rot * Vector3.right, rot * Vector3.up, rot * Vector3.forward };
            Vector3 down = -n, best = faces[0];
            float bestDot = 0f;
            foreach (Vector3 f in faces)
            {
                float d = Vector3.Dot(f, down);
                if (Math.Abs(d) > Math.Abs(bestDot)) { bestDot = d; best = f; }
            }
            if (bestDot < 0f) best = -best;
            Vector3 axis = Vector3.Cross(best, down);
            float angle = Vector2.Angle(new Vector2(Vector3.Dot(best, down), axis.magnitude), Vector2.right);
            if (angle < 0.01f) { b.angularVelocity *= 0.5f; return false; }
            float turn = Math.Max(angle * Math.Min(1f, 10f * dt), Math.Min(angle, 0.01f));
            b.transform.rotation = Quaternion.AngleAxis(turn, axis.normalized) * rot;
            b.angularVelocity *= 0.5f;
            return true;
        }

        private static void Notify(Collider self, Collider other, Vector3 relativeVelocity)
        {
            Collision collision = new Collision { collider = other, relativeVelocity = relativeVelocity };
            // Only OnCollisionEnter is sent, once per pair when it starts touching; Unity also
            // sends OnCollisionStay while touching and OnCollisionExit when they part.
            foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>()) mb.Send("OnCollisionEnter", collision);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                foreach (MonoBehaviour mb in body.GetComponents<MonoBehaviour>()) mb.Send("OnCollisionEnter", collision);
        }
    }
}
