// Stand-in for the Unity engine (UnityEngine): box colliders, ray casts, the character
// controller and falling rigid bodies. No physics engine: only what the scripts ask of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        /// <summary>
        /// Always the collider's transform here; Unity gives the transform of the attached
        /// Rigidbody when the collider has one.
        /// </summary>
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Collider : Behaviour
    {
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }

        internal bool Usable(int layerMask)
        {
            GameObject go = gameObject;
            return enabled && go.inScene && go.activeInHierarchy && (layerMask & 1 << go.layer) != 0;
        }

        /// Distance along a unit ray to the box, or -1; a box that holds the origin is not hit.
        internal float Cast(Vector3 origin, Vector3 direction)
        {
            Vector3 s = transform.lossyScale;
            if (s.x == 0f || s.y == 0f || s.z == 0f)
                return -1f;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (origin - transform.position), d = inv * direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float lo = s[i] * (Center[i] - Size[i] / 2f), hi = s[i] * (Center[i] + Size[i] / 2f);
                if (lo > hi) { float t = lo; lo = hi; hi = t; }
                if (o[i] < lo || o[i] > hi)
                    inside = false;
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo || o[i] > hi)
                        return -1f;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return inside || near > far || near < 0f ? -1f : near;
        }

        /// The world box that holds the collider, turned as it is.
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = Center + Vector3.Scale(Size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f));
                Vector3 p = transform.TransformPoint(corner);
                for (int k = 0; k < 3; k++)
                {
                    min[k] = Math.Min(min[k], p[k]);
                    max[k] = Math.Max(max[k], p[k]);
                }
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = new Vector3(0f, 1f, 0f);
        public float height = 2f;
        public float radius = 0.3f;
        public float skinWidth = 0.08f;
        public float stepOffset = 0.3f;
        public Vector3 velocity { get; private set; }

        internal override Vector3 Center { get { return center; } }
        /// <summary>
        /// The controller is treated as an upright box whose width is twice the radius, where Unity
        /// uses a capsule.
        /// </summary>
        internal override Vector3 Size { get { return new Vector3(radius * 2f, height, radius * 2f); } }

        /// Moves freely, then stands the feet a skin width above the highest box below them.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled)
                return CollisionFlags.None;
            Vector3 before = transform.position, p = before + motion;
            float feet = p.y + center.y - height / 2f, ground = float.NegativeInfinity;
            foreach (Collider c in Physics.Colliders(Physics.AllLayers))
            {
                if (c == this || c.transform.IsChildOf(transform))
                    continue;
                Rigidbody body = c.GetComponent<Rigidbody>();
                if (body && !body.isKinematic)
                    continue;
                Vector3 min, max;
                c.Bounds(out min, out max);
                if (p.x + radius < min.x || p.x - radius > max.x || p.z + radius < min.z || p.z - radius > max.z)
                    continue;
                // Only boxes below, within stepOffset of the feet, count: walls and ceilings never
                // block the move, so the flags are None or Below, never Sides or Above as in
                // Unity.
                if (max.y <= feet + stepOffset && max.y > ground)
                    ground = max.y;
            }
            CollisionFlags flags = CollisionFlags.None;
            if (feet < ground + skinWidth + 0.01f)
            {
                p.y += ground + skinWidth - feet;
                flags = CollisionFlags.Below;
            }
            transform.position = p;
            velocity = (p - before) / Time.deltaTime;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        Vector3 velocity, spin;
        bool resting;

        public void AddForce(Vector3 force)
        {
            // No mass: the velocity rises by force times the fixed frame time, as Unity's default
            // force mode would give for a mass of 1.
            velocity += force * Time.deltaTime;
            resting = false;
        }

        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }

        public void AddRelativeTorque(Vector3 torque)
        {
            // Likewise no inertia tensor: the torque times the frame time is added to the spin
            // directly.
            spin += transform.TransformDirection(torque) * Time.deltaTime;
            resting = false;
        }

        /// Falls under gravity and stops on the first collider in its way.
        internal static void Simulate()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body && !body.isKinematic && !body.resting && go.inScene && go.activeInHierarchy)
                    body.Step();
            }
        }

        void Step()
        {
            velocity += new Vector3(0f, -9.81f, 0f) * Time.deltaTime;
            Vector3 move = velocity * Time.deltaTime;
            if (spin != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(spin.magnitude * Time.deltaTime * Mathf.Rad2Deg, spin) * transform.rotation;
            RaycastHit hit;
            if (Physics.Cast(transform.position, move.normalized, move.magnitude, Physics.AllLayers, transform, out hit))
            {
                transform.position = hit.point;
                resting = true;
                velocity = spin = Vector3.zero;
                var contact = new ContactPoint { point = hit.point };
                // Only this body's object receives OnCollisionEnter; Unity also sends it to the
                // object that was struck, and here the body stops dead with no bounce or slide.
                gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = hit.collider.gameObject, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
            }
            else
                transform.position += move;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal const int AllLayers = ~0;

        internal static List<Collider> Colliders(int layerMask)
        {
            var found = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                foreach (Component c in go.components)
                    if (c is Collider && c && ((Collider)c).Usable(layerMask))
                        found.Add((Collider)c);
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers, null, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, null, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, maxDistance, DefaultRaycastLayers, null, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, null, out hitInfo);
        }

        /// The nearest hit within maxDistance, leaving out the colliders under ignore.
        internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Transform ignore, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero)
                return false;
            float best = maxDistance;
            foreach (Collider c in Colliders(layerMask))
            {
                if (ignore != null && c.transform.IsChildOf(ignore))
                    continue;
                float t = c.Cast(origin, d);
                if (t >= 0f && t <= best)
                {
                    best = t;
                    hit.collider = c;
                    hit.distance = t;
                    hit.point = origin + d * t;
                }
            }
            return hit.collider != null;
        }
    }
}
