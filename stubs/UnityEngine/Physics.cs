// Stand-in for the Unity engine's physics, with no simulation: box and mesh colliders are boxes
// of the object's world scale around its position, sphere colliders spheres; rotation is ignored.
// Raycasts find the nearest hit; each fixed step sends trigger and collision events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody)
                        return t.gameObject.rigidbody;
                return null;
            }
        }

        internal bool live => enabled && !destroyed && gameObject.live;
        internal virtual float Radius => -1;
        internal Vector3 HalfSize { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get { Vector3 s = HalfSize * 2; return radius * Math.Max(s.x, Math.Max(s.y, s.z)); }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Live => Engine.components.OfType<Collider>().Where(c => c.live);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            foreach (Collider c in Live)
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !Intersect(c, ray, out float d, out Vector3 n) || d > best)
                    continue;
                best = d;
                hitInfo = new RaycastHit { distance = d, point = ray.origin + ray.direction * d, normal = n, collider = c };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Entry distance and face normal; a ray that starts inside a collider misses it.</summary>
        static bool Intersect(Collider c, Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 center = c.transform.position, o = ray.origin - center, dir = ray.direction;
            distance = 0;
            normal = Vector3.zero;
            if (c.Radius >= 0)
            {
                float r = c.Radius, b = Vector3.Dot(o, dir), q = o.sqrMagnitude - r * r;
                if (q <= 0 || b > 0 || b * b < q)
                    return false;
                distance = -b - (float)Math.Sqrt(b * b - q);
                normal = (o + dir * distance).normalized;
                return true;
            }
            Vector3 h = c.HalfSize;
            float[] oo = { o.x, o.y, o.z }, dd = { dir.x, dir.y, dir.z }, hh = { h.x, h.y, h.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (Math.Abs(oo[i]) > hh[i])
                        return false;
                    continue;
                }
                float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                if (t1 > t2)
                    (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = Math.Min(far, t2);
            }
            if (near > far || near < 0)
                return false;
            distance = near;
            float sign = dd[axis] > 0 ? -1 : 1;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a.Radius >= 0 && b.Radius >= 0)
                return Vector3.Distance(a.transform.position, b.transform.position) < a.Radius + b.Radius;
            if (a.Radius >= 0 || b.Radius >= 0)
            {
                Collider sphere = a.Radius >= 0 ? a : b, box = sphere == a ? b : a;
                Vector3 d = sphere.transform.position - box.transform.position, h = box.HalfSize;
                Vector3 closest = new Vector3(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y), Mathf.Clamp(d.z, -h.z, h.z));
                return (d - closest).magnitude < sphere.Radius;
            }
            Vector3 dist = a.transform.position - b.transform.position, s = a.HalfSize + b.HalfSize;
            return Math.Abs(dist.x) < s.x && Math.Abs(dist.y) < s.y && Math.Abs(dist.z) < s.z;
        }

        /// <summary>Enter and exit events for the pairs in which one side has a Rigidbody (its own or
        /// a parent's); a pair whose collider is gone or turned off is dropped without an event.</summary>
        internal static void Step()
        {
            List<Collider> all = Live.ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all.Where(c => c.attachedRigidbody != null))
                foreach (Collider b in all)
                    if (a != b && Overlap(a, b))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
            // Unity gives OnCollisionEnter a Collision, not the other Collider, and raises
            // collision events only when one side has a non-kinematic Rigidbody; this stub passes
            // the other Collider and counts kinematic bodies as well.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Pair(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            // Only trigger pairs get an exit message here, whereas Unity also sends
            // OnCollisionExit; the per-step OnTriggerStay and OnCollisionStay messages that Unity
            // sends are never sent by this stub.
            foreach (var pair in touching.Where(p => p.Item1.live && p.Item2.live && !now.Contains(p)).ToList())
                if (pair.Item1.isTrigger || pair.Item2.isTrigger)
                    Pair(pair, "OnTriggerExit");
            touching = now;
        }

        static void Pair((Collider a, Collider b) pair, string message)
        {
            foreach (Behaviour s in pair.a.gameObject.GetComponents(typeof(Behaviour)))
                Engine.Send(s, message, pair.b);
            foreach (Behaviour s in pair.b.gameObject.GetComponents(typeof(Behaviour)))
                Engine.Send(s, message, pair.a);
        }

        internal static void Reset() { touching.Clear(); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.live && c.tag == "MainCamera");

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / Screen.width * 2 - 1) * TanHalf * Aspect, y = (position.y / Screen.height * 2 - 1) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        /// <summary>Pixel coordinates of a world point, with z its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
        }
    }
}
