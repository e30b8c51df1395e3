// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Casts rays against enabled BoxColliders on active objects, treated as axis-aligned boxes,
    /// and reports the nearest hit. Colliders of any other type are never hit.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    // Axis-aligned: rotation is ignored; centre and size are scaled by the object's lossyScale.
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (var go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
                    var scale = go.transform.lossyScale;
                    var centre = go.transform.position + Vector3.Scale(box.center, scale);
                    var s = Vector3.Scale(box.size, scale);
                    var half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
                    // A ray that starts inside a box hits it at distance 0 here, whereas Unity's
                    // Raycast does not detect colliders that contain its origin.
                    if (Enter(ray, centre - half, centre + half, out float d) && d <= maxDistance && d < best)
                    {
                        best = d;
                        hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * d, distance = d };
                    }
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test: distance at which the ray enters the box (0 when it starts inside).
        static bool Enter(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
                float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }
    }
}
