// Stand-in for the Unity engine (UnityEngine): box colliders, rays, overlap tests and a plain
// rigidbody. There is no other physics: no gravity, no bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    /// <summary>
    /// A box in the object's space; its world bounds hold the turned and scaled box.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = center + Vector3.Scale(size * 0.5f,
                        new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 p = transform.TransformPoint(corner);
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    /// <summary>
    /// Moved by its velocity every physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>
        /// A force acting for one physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> triggers = new HashSet<Tuple<Collider, Collider>>();
        static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>
        /// The nearest collider ahead of the ray; one that holds the ray's origin is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, float.PositiveInfinity);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        /// <summary>
        /// Every collider the ray enters within the distance, nearest first.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            direction = direction / direction.magnitude;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                float t;
                if (Enters(c.bounds, origin, direction, out t) && t <= distance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = t });
                }
            }
            // Hits come nearest first here; Unity does not promise any order for RaycastAll.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static bool Enters(Bounds b, Vector3 o, Vector3 d, out float t)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
            float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        tMin = float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            t = tMin;
            return tMin >= 0 && tMin <= tMax;
        }

        static List<Collider> Colliders()
        {
            return Engine.components.FindAll(c => c is Collider && ((Collider)c).Live).ConvertAll(c => (Collider)c);
        }

        /// <summary>
        /// Moves the rigidbodies, then sends OnCollisionEnter for each new contact of a moving
        /// body and OnTriggerEnter, OnTriggerStay and OnTriggerExit for each pair of overlapping
        /// colliders where one is a trigger.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            HashSet<Tuple<Collider, Collider>> nowContacts = new HashSet<Tuple<Collider, Collider>>();
            foreach (Component c in Engine.components.ToArray())
            {
                Rigidbody rb = c as Rigidbody;
                if (rb == null || rb.destroyed || !rb.gameObject.activeInHierarchy || rb.velocity == Vector3.zero)
                {
                    continue;
                }
                // Bodies pass through each other here: a contact only sends a message, with no
                // push-back, and there is no OnCollisionStay or OnCollisionExit as in Unity.
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
                foreach (Collider mine in all.FindAll(x => x.gameObject == rb.gameObject && !x.isTrigger))
                {
                    foreach (Collider other in all.FindAll(x => x.gameObject != rb.gameObject && !x.isTrigger))
                    {
                        Tuple<Collider, Collider> pair = Tuple.Create(mine, other);
                        // Overlap is tested on world-aligned bounds, not on the turned box shape
                        // that Unity uses.
                        if (mine.bounds.Intersects(other.bounds) && nowContacts.Add(pair) && !contacts.Contains(pair))
                        {
                            Engine.Send(rb.gameObject, "OnCollisionEnter", new Collision { collider = other });
                            Engine.Send(other.gameObject, "OnCollisionEnter", new Collision { collider = mine });
                        }
                    }
                }
            }
            contacts = nowContacts;

            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No rigidbody is needed on either collider, unlike Unity, which sends trigger
                    // messages only when one of the pair has a rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
                    {
                        Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                        now.Add(pair);
                        Pair(pair, triggers.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            }
            foreach (Tuple<Collider, Collider> gone in triggers)
            {
                if (!now.Contains(gone) && !gone.Item1.destroyed && !gone.Item2.destroyed)
                {
                    Pair(gone, "OnTriggerExit");
                }
            }
            triggers = now;
        }

        static void Pair(Tuple<Collider, Collider> pair, string message)
        {
            Engine.Send(pair.Item1.gameObject, message, pair.Item2);
            Engine.Send(pair.Item2.gameObject, message, pair.Item1);
        }

        internal static void Reset()
        {
            triggers.Clear();
            contacts.Clear();
        }
    }
}
