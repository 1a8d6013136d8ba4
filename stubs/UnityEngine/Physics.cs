// Stand-in for Unity's engine: rigid bodies, sphere colliders and the contact messages (no real physics engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1,
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezeRotationX = 16,
        FreezeRotationZ = 64,
    }

    /// <summary>
    /// Moved by Physics each fixed step unless kinematic. Mass 1 and no gravity; drag and a
    /// rolling friction bring a shot ball to rest (an impulse of 47 stops in about 2 s, some 30
    /// units on).
    /// </summary>
    public class Rigidbody : Component
    {
        private const float Drag = 1;
        private const float AngularDrag = 1;
        // Speed lost per second while moving.
        private const float Friction = 8;

        [SerializeField]
        private bool m_IsKinematic;
        [SerializeField]
        private RigidbodyConstraints m_Constraints;
        // Motion is not serialized: a copy starts at rest, as in Unity.
        private Vector3 m_Velocity;
        private Vector3 m_AngularVelocity;

        public Rigidbody()
        {
            Physics.Hook();
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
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

        /// <summary>An impulse on mass 1 changes the velocity by itself.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (m_IsKinematic)
            {
                return;
            }
            m_Velocity += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (m_IsKinematic)
            {
                return;
            }
            m_AngularVelocity += torque;
        }

        internal void ApplyConstraints()
        {
            if ((m_Constraints & RigidbodyConstraints.FreezeRotationX) != 0)
            {
                m_AngularVelocity.x = 0;
            }
            if ((m_Constraints & RigidbodyConstraints.FreezeRotationZ) != 0)
            {
                m_AngularVelocity.z = 0;
            }
        }

        /// <summary>Damping, once per fixed step.</summary>
        internal void Damp(float dt)
        {
            m_Velocity *= Mathf.Max(0, 1 - Drag * dt);
            float speed = m_Velocity.magnitude;
            if (speed > 0)
            {
                m_Velocity *= Mathf.Max(0, speed - Friction * dt) / speed;
            }
            m_AngularVelocity *= Mathf.Max(0, 1 - AngularDrag * dt);
            ApplyConstraints();
        }

        internal void Move(float dt)
        {
            transform.position += m_Velocity * dt;
            float spin = m_AngularVelocity.magnitude;
            if (spin > 1e-6f)
            {
                transform.Rotate(m_AngularVelocity / spin, spin * Mathf.Rad2Deg * dt, Space.World);
            }
        }
    }

    public struct ContactPoint
    {
        private Vector3 m_Point;

        public ContactPoint(Vector3 point)
        {
            m_Point = point;
        }

        public Vector3 point { get { return m_Point; } }
    }

    /// <summary>What OnCollisionEnter gets: the other body, the contact and the impulse.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 impulse { get; internal set; }
    }

    /// <summary>
    /// A sphere at the transform's position, radius scaled by the largest lossyScale component.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField]
        private bool m_IsTrigger;
        [SerializeField]
        private float m_Radius = 0.5f;
        [SerializeField]
        private bool m_Enabled = true;

        public Collider()
        {
            Physics.Hook();
        }

        /// <summary>
        /// Read-only in this stub, so only the serialized field sets it; in Unity isTrigger can
        /// also be set at run time.
        /// </summary>
        public bool isTrigger
        {
            get { return m_IsTrigger; }
        }

        /// <summary>A disabled collider meets nothing.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>The rigidbody on this object or the nearest parent, as in Unity.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        /// <summary>
        /// Whether a sphere (c, r) overlaps this collider; normal points from this collider toward
        /// the sphere, depth is how far the sphere must move along it to be clear.
        /// </summary>
        internal bool SphereContact(Vector3 c, float r, out Vector3 point, out Vector3 normal, out float depth)
        {
            Vector3 own = transform.position;
            float ownRadius = worldRadius;
            Vector3 d = c - own;
            float dist = d.magnitude;
            normal = dist > 1e-5f ? d / dist : Vector3.up;
            depth = r + ownRadius - dist;
            point = own + normal * (ownRadius - depth * 0.5f);
            return depth > 0;
        }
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
            // Fixed at true with no setter in this stub; in Unity autoSimulation can be switched
            // off so physics is stepped by hand.
            get { return true; }
        }

        internal static void Hook()
        {
            if (s_Hooked)
            {
                return;
            }
            s_Hooked = true;
            Engine.onFixedUpdate += Simulate;
            Engine.onReset += () => s_Touching.Clear();
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            foreach (Collider col in LiveColliders())
            {
                // Triggers are skipped here and there is no layer mask. In Unity, CheckSphere with
                // its default arguments also hits trigger colliders, because queriesHitTriggers
                // starts as true.
                if (col.isTrigger || !col.enabled)
                {
                    continue;
                }
                Vector3 point, normal;
                float depth;
                if (col.SphereContact(position, radius, out point, out normal, out depth))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>One fixed step: integrate the bodies, then report new overlaps.</summary>
        private static void Simulate(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject root in Engine.rootObjects)
            {
                if (root.activeInHierarchy)
                {
                    bodies.AddRange(root.GetComponentsInChildren<Rigidbody>(false));
                }
            }

            float maxSpeed = 0f;
            foreach (Rigidbody body in bodies)
            {
                if (body.isKinematic)
                {
                    continue;
                }
                body.Damp(dt);
                maxSpeed = Mathf.Max(maxSpeed, body.velocity.magnitude);
            }

            int steps = Math.Min(20, Math.Max(1, (int)Math.Ceiling(maxSpeed * dt / MaxStepMove)));
            List<Collider> colliders = LiveColliders();
            List<Rigidbody> attached = new List<Rigidbody>(colliders.Count);
            foreach (Collider col in colliders)
            {
                attached.Add(col.attachedRigidbody);
            }
            for (int i = 0; i < steps; i++)
            {
                foreach (Rigidbody body in bodies)
                {
                    if (body && !body.isKinematic && body.gameObject.activeInHierarchy)
                    {
                        body.Move(dt / steps);
                    }
                }
                DetectContacts(colliders, attached);
            }
        }

        private static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject root in Engine.rootObjects)
            {
                if (!root.activeInHierarchy)
                {
                    continue;
                }
                list.AddRange(root.GetComponentsInChildren<Collider>(false));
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
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody bodyA = attached[i];
                    Rigidbody bodyB = attached[j];
                    // Two colliders of one body, or two static colliders, never meet.
                    if (bodyA == bodyB)
                    {
                        continue;
                    }
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (!IsLive(a) || !IsLive(b))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    // As in Unity, a collision needs a moving body; a trigger needs any body.
                    if (!trigger && !Moving(bodyA) && !Moving(bodyB))
                    {
                        continue;
                    }
                    Contact contact;
                    if (!Overlap(a, b, out contact))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (s_Touching.Contains((a, b)) || s_Touching.Contains((b, a)))
                    {
                        continue;
                    }
                    if (trigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        if (IsLive(a) && IsLive(b))
                        {
                            b.gameObject.SendMessage("OnTriggerEnter", a);
                        }
                    }
                    else
                    {
                        Collide(a, bodyA, b, bodyB, contact);
                    }
                }
            }
            // A pair that has stopped touching is just dropped from the set. Unlike Unity, no
            // OnCollisionExit, OnTriggerExit or Stay messages are ever sent; only the Enter
            // messages exist.
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        private static bool Moving(Rigidbody body)
        {
            return body != null && !body.isKinematic;
        }

        private static void Collide(Collider a, Rigidbody bodyA, Collider b, Rigidbody bodyB, Contact contact)
        {
            Vector3 n = contact.normal;
            Vector3 va = bodyA != null ? bodyA.velocity : Vector3.zero;
            Vector3 vb = bodyB != null ? bodyB.velocity : Vector3.zero;
            Vector3 relative = va - vb;
            Vector3 impulse = Vector3.zero;

            bool moveA = Moving(bodyA);
            bool moveB = Moving(bodyB);
            if (moveA || moveB)
            {
                // Push out of the overlap, shared when both move.
                float shareA = moveA && moveB ? 0.5f : (moveA ? 1 : 0);
                float shareB = 1 - shareA;
                if (moveA)
                {
                    bodyA.transform.position += n * (contact.depth * shareA);
                }
                if (moveB)
                {
                    bodyB.transform.position -= n * (contact.depth * shareB);
                }

                // Reflect the approach along the normal.
                float approach = Vector3.Dot(relative, n);
                if (approach < 0)
                {
                    if (moveA && moveB)
                    {
                        // Equal masses exchange the approach along the normal.
                        impulse = n * -approach;
                        bodyA.velocity = va + impulse;
                        bodyB.velocity = vb - impulse;
                    }
                    else if (moveA)
                    {
                        // Bounciness is in effect 1 here: against a still or kinematic body the
                        // approach along the normal is reversed in full, and between two moving
                        // bodies it is swapped. Unity's default physic material has a bounciness
                        // of 0 instead.
                        impulse = n * (-2 * approach);
                        bodyA.velocity = va + impulse;
                    }
                    else
                    {
                        impulse = n * (2 * approach);
                        bodyB.velocity = vb + impulse;
                    }
                    bodyA?.ApplyConstraints();
                    bodyB?.ApplyConstraints();
                }
            }

            ContactPoint[] points = new[] { new ContactPoint(contact.point) };
            Collision toA = new Collision
            {
                collider = b,
                rigidbody = bodyB,
                contacts = points,
                impulse = impulse,
            };
            Collision toB = new Collision
            {
                collider = a,
                rigidbody = bodyA,
                contacts = points,
                impulse = impulse,
            };
            a.gameObject.SendMessage("OnCollisionEnter", toA);
            if (IsLive(a) && IsLive(b))
            {
                b.gameObject.SendMessage("OnCollisionEnter", toB);
            }
        }

        private static bool Overlap(Collider a, Collider b, out Contact contact)
        {
            contact = default(Contact);
            // The normal points from b to a.
            Vector3 point, normal;
            float depth;
            if (!b.SphereContact(a.transform.position, a.worldRadius, out point, out normal, out depth))
            {
                return false;
            }
            contact.point = point;
            contact.normal = normal;
            contact.depth = depth;
            return true;
        }
    }
}
