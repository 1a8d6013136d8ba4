// Stand-in for Unity's engine: rigid bodies, sphere and box colliders and the contact messages (no real physics engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5,
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    /// <summary>
    /// Moved by Physics each fixed step unless kinematic. No gravity; drag and a rolling friction
    /// bring a shot ball to rest (an impulse of 47 on mass 1 stops in about 2 s, some 30 units
    /// on).
    /// </summary>
    public class Rigidbody : Component
    {
        [SerializeField]
        private float m_Mass = 1;
        [SerializeField]
        private float m_Drag = 1;
        [SerializeField]
        private float m_AngularDrag = 1;
        [SerializeField]
        private float m_Friction = 8;
        [SerializeField]
        private bool m_IsKinematic;
        [SerializeField]
        private bool m_UseGravity = true;
        [SerializeField]
        private RigidbodyConstraints m_Constraints;
        // Motion is not serialized: a copy starts at rest, as in Unity.
        private Vector3 m_Velocity;
        private Vector3 m_AngularVelocity;

        public Rigidbody()
        {
            Physics.Hook();
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Mathf.Max(1e-7f, value); }
        }

        public float drag
        {
            get { return m_Drag; }
            set { m_Drag = value; }
        }

        public float angularDrag
        {
            get { return m_AngularDrag; }
            set { m_AngularDrag = value; }
        }

        /// <summary>Stand-in only: speed lost per second while moving (rolling friction).</summary>
        public float friction
        {
            get { return m_Friction; }
            set { m_Friction = value; }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        /// <summary>Kept for the callers; no gravity is applied.</summary>
        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }

        public RigidbodyConstraints constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        /// <summary>Radians per second, world axes.</summary>
        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic)
                return;
            m_Velocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic)
                return;
            m_AngularVelocity += Change(torque, mode);
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void Sleep()
        {
            m_Velocity = Vector3.zero;
            m_AngularVelocity = Vector3.zero;
        }

        private Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse:
                    return v / m_Mass;
                case ForceMode.VelocityChange:
                    return v;
                case ForceMode.Acceleration:
                    return v * Time.fixedDeltaTime;
                default:
                    return v * (Time.fixedDeltaTime / m_Mass);
            }
        }

        internal void ApplyConstraints()
        {
            var c = m_Constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) m_Velocity.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) m_Velocity.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) m_Velocity.z = 0;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) m_AngularVelocity.x = 0;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) m_AngularVelocity.y = 0;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) m_AngularVelocity.z = 0;
        }

        /// <summary>Damping, once per fixed step.</summary>
        internal void Damp(float dt)
        {
            m_Velocity *= Mathf.Max(0, 1 - m_Drag * dt);
            var speed = m_Velocity.magnitude;
            if (speed > 0)
                m_Velocity *= Mathf.Max(0, speed - m_Friction * dt) / speed;
            m_AngularVelocity *= Mathf.Max(0, 1 - m_AngularDrag * dt);
            ApplyConstraints();
        }

        internal void Move(float dt)
        {
            transform.position += m_Velocity * dt;
            var spin = m_AngularVelocity.magnitude;
            if (spin > 1e-6f)
                transform.Rotate(m_AngularVelocity / spin, spin * Mathf.Rad2Deg * dt, Space.World);
        }
    }

    public struct ContactPoint
    {
        private Vector3 m_Point;
        private Vector3 m_Normal;

        public ContactPoint(Vector3 point, Vector3 normal)
        {
            m_Point = point;
            m_Normal = normal;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
    }

    /// <summary>What OnCollisionEnter gets: the other body, the contact and the impulse.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public int contactCount { get { return contacts.Length; } }

        public ContactPoint GetContact(int index)
        {
            return contacts[index];
        }
    }

    /// <summary>
    /// A sphere at the transform's position, radius scaled by the largest lossyScale component.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private bool m_IsTrigger;
        [SerializeField]
        private float m_Radius = 0.5f;
        [SerializeField]
        private Vector3 m_Center;

        public Collider()
        {
            Physics.Hook();
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        /// <summary>The rigidbody on this object or the nearest parent, as in Unity.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        internal bool isBox
        {
            get { return this is BoxCollider || this is MeshCollider; }
        }

        internal Vector3 worldCenter
        {
            get { return transform.TransformPoint(m_Center); }
        }

        internal float worldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        /// <summary>The point of this collider nearest to position (position itself when inside).</summary>
        public virtual Vector3 ClosestPoint(Vector3 position)
        {
            var c = worldCenter;
            var d = position - c;
            var r = worldRadius;
            return d.magnitude <= r ? position : c + d.normalized * r;
        }

        /// <summary>
        /// Whether a sphere (c, r) overlaps this collider; normal points from this collider toward
        /// the sphere, depth is how far the sphere must move along it to be clear.
        /// </summary>
        internal virtual bool SphereContact(Vector3 c, float r, out Vector3 point, out Vector3 normal, out float depth)
        {
            var own = worldCenter;
            var ownRadius = worldRadius;
            var d = c - own;
            var dist = d.magnitude;
            normal = dist > 1e-5f ? d / dist : Vector3.up;
            depth = r + ownRadius - dist;
            point = own + normal * (ownRadius - depth * 0.5f);
            return depth > 0;
        }
    }

    public class SphereCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    /// <summary>A box of size (local units) around center, turned and scaled with the transform.</summary>
    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Size = Vector3.one;

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal Vector3 halfSize
        {
            get { return m_Size * 0.5f; }
        }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            var local = transform.InverseTransformPoint(position) - center;
            var h = halfSize;
            local.x = Mathf.Clamp(local.x, -h.x, h.x);
            local.y = Mathf.Clamp(local.y, -h.y, h.y);
            local.z = Mathf.Clamp(local.z, -h.z, h.z);
            return transform.TransformPoint(local + center);
        }

        internal override bool SphereContact(Vector3 c, float r, out Vector3 point, out Vector3 normal, out float depth)
        {
            var local = transform.InverseTransformPoint(c) - center;
            var h = halfSize;
            var inside = Mathf.Abs(local.x) <= h.x && Mathf.Abs(local.y) <= h.y && Mathf.Abs(local.z) <= h.z;
            if (!inside)
            {
                point = ClosestPoint(c);
                var d = c - point;
                var dist = d.magnitude;
                normal = dist > 1e-5f ? d / dist : Vector3.up;
                depth = r - dist;
                return depth > 0;
            }

            // The centre is inside: leave through the nearest face.
            var s = transform.lossyScale;
            var gaps = new[]
            {
                (h.x - Mathf.Abs(local.x)) * Mathf.Abs(s.x),
                (h.y - Mathf.Abs(local.y)) * Mathf.Abs(s.y),
                (h.z - Mathf.Abs(local.z)) * Mathf.Abs(s.z),
            };
            var axis = 0;
            if (gaps[1] < gaps[axis]) axis = 1;
            if (gaps[2] < gaps[axis]) axis = 2;
            var dir = axis == 0 ? new Vector3(local.x >= 0 ? 1 : -1, 0, 0)
                : axis == 1 ? new Vector3(0, local.y >= 0 ? 1 : -1, 0)
                : new Vector3(0, 0, local.z >= 0 ? 1 : -1);
            normal = (transform.TransformPoint(center + dir) - transform.TransformPoint(center)).normalized;
            depth = gaps[axis] + r;
            point = c + normal * gaps[axis];
            return true;
        }
    }

    /// <summary>Taken as a unit box (the usual cube mesh).</summary>
    public class MeshCollider : BoxCollider
    {
    }

    public static class Physics
    {
        private struct Contact
        {
            public Vector3 point;
            public Vector3 normal;   // from b toward a
            public float depth;
        }

        private static bool s_Hooked;
        private static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        /// <summary>Longest move per sub-step, so a fast ball does not pass through a thin wall.</summary>
        private const float MaxStepMove = 0.2f;

        public static bool autoSimulation
        {
            get { return true; }
        }

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        internal static void Hook()
        {
            if (s_Hooked)
                return;
            s_Hooked = true;
            Engine.onFixedUpdate += Simulate;
            Engine.onReset += () => s_Touching.Clear();
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            foreach (var col in LiveColliders())
            {
                if (col.isTrigger)
                    continue;
                Vector3 point, normal;
                float depth;
                if (col.SphereContact(position, radius, out point, out normal, out depth))
                    return true;
            }
            return false;
        }

        /// <summary>One fixed step: integrate the bodies, then report new overlaps.</summary>
        public static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody>();
            foreach (var root in Engine.rootObjects)
            {
                if (root.activeInHierarchy)
                    bodies.AddRange(root.GetComponentsInChildren<Rigidbody>(false));
            }

            var maxSpeed = 0f;
            foreach (var body in bodies)
            {
                if (body.isKinematic)
                    continue;
                body.Damp(dt);
                maxSpeed = Mathf.Max(maxSpeed, body.velocity.magnitude);
            }

            var steps = Math.Min(20, Math.Max(1, (int)Math.Ceiling(maxSpeed * dt / MaxStepMove)));
            var colliders = LiveColliders();
            var attached = new List<Rigidbody>(colliders.Count);
            foreach (var col in colliders)
                attached.Add(col.attachedRigidbody);
            for (var i = 0; i < steps; i++)
            {
                foreach (var body in bodies)
                {
                    if (body && !body.isKinematic && body.gameObject.activeInHierarchy)
                        body.Move(dt / steps);
                }
                DetectContacts(colliders, attached);
            }
        }

        private static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var root in Engine.rootObjects)
            {
                if (!root.activeInHierarchy)
                    continue;
                foreach (var col in root.GetComponentsInChildren<Collider>(false))
                {
                    if (col.enabled)
                        list.Add(col);
                }
            }
            return list;
        }

        private static bool IsLive(Collider col)
        {
            return col && col.enabled && col.gameObject.activeInHierarchy;
        }

        /// <summary>attached[i] is the rigidbody of colliders[i], found once per fixed step.</summary>
        private static void DetectContacts(List<Collider> colliders, List<Rigidbody> attached)
        {
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    var bodyA = attached[i];
                    var bodyB = attached[j];
                    // Two colliders of one body, or two static colliders, never meet.
                    if (bodyA == bodyB)
                        continue;
                    var a = colliders[i];
                    var b = colliders[j];
                    if (!IsLive(a) || !IsLive(b))
                        continue;
                    var trigger = a.isTrigger || b.isTrigger;
                    // As in Unity, a collision needs a moving body; a trigger needs any body.
                    if (!trigger && !Moving(bodyA) && !Moving(bodyB))
                        continue;
                    Contact contact;
                    if (!Overlap(a, b, out contact))
                        continue;
                    now.Add((a, b));
                    if (s_Touching.Contains((a, b)) || s_Touching.Contains((b, a)))
                        continue;
                    if (trigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        if (IsLive(a) && IsLive(b))
                            b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                    else
                    {
                        Collide(a, bodyA, b, bodyB, contact);
                    }
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        private static bool Moving(Rigidbody body)
        {
            return body != null && !body.isKinematic;
        }

        private static void Collide(Collider a, Rigidbody bodyA, Collider b, Rigidbody bodyB, Contact contact)
        {
            var n = contact.normal;
            var va = bodyA != null ? bodyA.velocity : Vector3.zero;
            var vb = bodyB != null ? bodyB.velocity : Vector3.zero;
            var relative = va - vb;
            var impulse = Vector3.zero;

            var moveA = Moving(bodyA);
            var moveB = Moving(bodyB);
            if (moveA || moveB)
            {
                // Push out of the overlap, shared when both move.
                var shareA = moveA && moveB ? 0.5f : (moveA ? 1 : 0);
                var shareB = 1 - shareA;
                if (moveA)
                    bodyA.transform.position += n * (contact.depth * shareA);
                if (moveB)
                    bodyB.transform.position -= n * (contact.depth * shareB);

                // Reflect the approach along the normal.
                var approach = Vector3.Dot(relative, n);
                if (approach < 0)
                {
                    if (moveA && moveB)
                    {
                        // Equal-mass style exchange along the normal, weighted by the masses.
                        var total = bodyA.mass + bodyB.mass;
                        var changeA = n * (-2 * approach * bodyB.mass / total);
                        bodyA.velocity = va + changeA;
                        bodyB.velocity = vb - n * (-2 * approach * bodyA.mass / total);
                        impulse = changeA * bodyA.mass;
                    }
                    else if (moveA)
                    {
                        var change = n * (-2 * approach);
                        bodyA.velocity = va + change;
                        impulse = change * bodyA.mass;
                    }
                    else
                    {
                        var change = n * (2 * approach);
                        bodyB.velocity = vb + change;
                        impulse = change * bodyB.mass;
                    }
                    bodyA?.ApplyConstraints();
                    bodyB?.ApplyConstraints();
                }
            }

            var points = new[] { new ContactPoint(contact.point, n) };
            var toA = new Collision
            {
                collider = b,
                rigidbody = bodyB,
                contacts = points,
                relativeVelocity = relative,
                impulse = impulse,
            };
            var toB = new Collision
            {
                collider = a,
                rigidbody = bodyA,
                contacts = new[] { new ContactPoint(contact.point, -n) },
                relativeVelocity = relative * -1,
                impulse = impulse,
            };
            a.gameObject.SendMessage("OnCollisionEnter", toA);
            if (IsLive(a) && IsLive(b))
                b.gameObject.SendMessage("OnCollisionEnter", toB);
        }

        private static bool Overlap(Collider a, Collider b, out Contact contact)
        {
            contact = default(Contact);
            if (a.isBox && b.isBox)
                return BoxOverlap((BoxCollider)a, (BoxCollider)b, out contact);
            // The sphere is tested against the other collider; the normal must point from b to a.
            var sphere = a.isBox ? b : a;
            var other = a.isBox ? a : b;
            Vector3 point, normal;
            float depth;
            if (!other.SphereContact(sphere.worldCenter, sphere.worldRadius, out point, out normal, out depth))
                return false;
            contact.point = point;
            contact.normal = sphere == a ? normal : normal * -1;
            contact.depth = depth;
            return true;
        }

        /// <summary>Two boxes: their world-aligned bounds, normal along the shallowest axis.</summary>
        private static bool BoxOverlap(BoxCollider a, BoxCollider b, out Contact contact)
        {
            contact = default(Contact);
            Vector3 minA, maxA, minB, maxB;
            Bounds(a, out minA, out maxA);
            Bounds(b, out minB, out maxB);
            var ox = Math.Min(maxA.x, maxB.x) - Math.Max(minA.x, minB.x);
            var oy = Math.Min(maxA.y, maxB.y) - Math.Max(minA.y, minB.y);
            var oz = Math.Min(maxA.z, maxB.z) - Math.Max(minA.z, minB.z);
            if (ox <= 0 || oy <= 0 || oz <= 0)
                return false;
            var ca = (minA + maxA) * 0.5f;
            var cb = (minB + maxB) * 0.5f;
            if (ox <= oy && ox <= oz)
            {
                contact.normal = new Vector3(ca.x >= cb.x ? 1 : -1, 0, 0);
                contact.depth = ox;
            }
            else if (oy <= oz)
            {
                contact.normal = new Vector3(0, ca.y >= cb.y ? 1 : -1, 0);
                contact.depth = oy;
            }
            else
            {
                contact.normal = new Vector3(0, 0, ca.z >= cb.z ? 1 : -1);
                contact.depth = oz;
            }
            contact.point = (Max(minA, minB) + Min(maxA, maxB)) * 0.5f;
            return true;
        }

        private static void Bounds(BoxCollider box, out Vector3 min, out Vector3 max)
        {
            var h = box.halfSize;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (var i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
                var p = box.transform.TransformPoint(corner + box.center);
                min = Min(min, p);
                max = Max(max, p);
            }
        }

        private static Vector3 Min(Vector3 a, Vector3 b)
        {
            return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        }

        private static Vector3 Max(Vector3 a, Vector3 b)
        {
            return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
        }
    }
}
