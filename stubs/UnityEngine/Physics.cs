// Stand-in for UnityEngine's Camera, Physics (ground plane y = 0), Ray, RaycastHit, colliders, Rigidbody and trigger
// messages (the engine is not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        // The only thing hit is the ground plane y = 0 (collider null).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            // Colliders and layerMask are ignored and only point is filled, unlike Unity, whose
            // raycast hits the scene's colliders and also reports collider, normal and distance.
            hitInfo = default;
            var d = ray.direction;
            if (Math.Abs(d.y) < 1e-8f) return false;
            float t = -ray.origin.y / d.y;
            if (t < 0 || t > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(t) };
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        // The screen's size, set through Host.SetScreenSize.
        public int pixelWidth => Host.screenWidth;
        public int pixelHeight => Host.screenHeight;
        public float aspect => (float)pixelWidth / pixelHeight;

        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        // Perspective ray through the screen point, starting on the near plane (0.3 away).
        public Ray ScreenPointToRay(Vector3 p)
        {
            var local = new Vector3((p.x / pixelWidth * 2 - 1) * Tan * aspect, (p.y / pixelHeight * 2 - 1) * Tan, 1);
            var dir = transform.rotation * local;
            // The ray starts on the plane a fixed 0.3 in front of the camera, where Unity uses the
            // camera's nearClipPlane.
            return new Ray(transform.position + dir * 0.3f, dir);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
            return new Vector3((l.x / (l.z * Tan * aspect) + 1) / 2 * pixelWidth, (l.y / (l.z * Tan) + 1) / 2 * pixelHeight, l.z);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        internal virtual Bounds Local => new Bounds(Vector3.zero, Vector3.zero);
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);

        // World AABB of the local box's eight corners.
        public Bounds bounds
        {
            get
            {
                var l = Local;
                Vector3 a = l.min, s = l.size;
                var b = new Bounds(transform.TransformPoint(a), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(a + Vector3.Scale(s, new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1))));
                return b;
            }
        }

        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // After Update: enter/exit for overlapping pairs where one side is a trigger and one side has a Rigidbody
        // (not two colliders of one object or of one Rigidbody).
        internal static void Step()
        {
            var cols = Host.Live<Collider>().Select(c => (c, rb: c.attachedRigidbody))
                .OrderBy(x => x.c.isTrigger || x.rb != null ? 0 : 1).ToList();
            int active = cols.Count(x => x.c.isTrigger || x.rb != null); // a plain collider only pairs with one of these
            var bs = new Bounds?[cols.Count];
            Bounds B(int i) => bs[i] ??= cols[i].c.bounds;
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < active; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ar) = cols[i];
                    var (b, br) = cols[j];
                    // Overlap is tested on world-aligned boxes, so a rotated BoxCollider reaches
                    // further than in Unity's exact shape test, and no OnTriggerStay is sent,
                    // unlike Unity.
                    if (ReferenceEquals(a.go, b.go) || !(a.isTrigger || b.isTrigger) || ar is null && br is null || ReferenceEquals(ar, br) || !B(i).Intersects(B(j))) continue;
                    now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Tell(p, "OnTriggerExit");
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Tell(p, "OnTriggerEnter");
            touching = now;
        }
        static void Tell((Collider a, Collider b) p, string msg)
        {
            if (p.a.go.Live) foreach (var c in p.a.go.comps.OfType<MonoBehaviour>().ToList()) Host.Send(c, msg, p.b);
            if (p.b.go.Live) foreach (var c in p.b.go.comps.OfType<MonoBehaviour>().ToList()) Host.Send(c, msg, p.a);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds Local => new Bounds(Vector3.zero, size);
    }
}
