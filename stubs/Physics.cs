// Stand-in for Unity's physics queries, colliders, Rigidbody, LayerMask and Camera rays. It is no
// physics engine: rays and trigger overlaps test each collider's box, and nothing moves by physics.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// Always the collider's own transform; in Unity a collider that belongs to a Rigidbody
        /// gives the Rigidbody's transform.
        /// </summary>
        public Transform transform => collider == null ? null : collider.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool autoSimulation = true;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// The default mask -1 takes every layer, including Ignore Raycast, which Unity's default
        /// mask leaves out.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest enabled collider on an active object in the mask, triggers included;
        /// a box that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in Engine.ActiveComponents().OfType<Collider>().ToList())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var t = c.transform;
                float? d = c.LocalBox().Enter(t.InverseTransformPoint(origin), t.InverseTransformVector(dir));
                if (d is float dist && dist <= best)
                {
                    best = dist;
                    hitInfo = new RaycastHit { collider = c, point = origin + dir * dist, distance = dist };
                }
            }
            return hitInfo.collider != null;
        }
    }

    internal struct Box
    {
        public Vector3 min, max;

        public Box(Vector3 center, Vector3 size)
        {
            min = center - size / 2;
            max = center + size / 2;
        }

        float[] Lo => new[] { min.x, min.y, min.z };
        float[] Hi => new[] { max.x, max.y, max.z };

        public bool Overlaps(Box o) =>
            min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;

        /// <summary>The ray parameter where the ray enters the box, or null when it misses or starts inside.</summary>
        public float? Enter(Vector3 origin, Vector3 direction)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z }, lo = Lo, hi = Hi;
            bool inside = true;
            float enter = 0, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (o[i] < lo[i] || o[i] > hi[i]) inside = false;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return inside || enter > exit ? null : enter;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Box LocalBox() => new Box(Vector3.zero, Vector3.one);

        internal Box WorldBounds()
        {
            var local = LocalBox();
            Vector3 min = Vector3.one * float.PositiveInfinity, max = Vector3.one * float.NegativeInfinity;
            for (int i = 0; i < 8; i++)
            {
                var p = transform.TransformPoint(new Vector3((i & 1) == 0 ? local.min.x : local.max.x, (i & 2) == 0 ? local.min.y : local.max.y, (i & 4) == 0 ? local.min.z : local.max.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return new Box { min = min, max = max };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Box LocalBox() => new Box(center, size);
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;
        /// <summary>
        /// A box around the capsule, so rays and trigger tests hit its corners where Unity's
        /// rounded capsule would miss.
        /// </summary>
        internal override Box LocalBox() => new Box(center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius));
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public bool detectCollisions = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string layerName) => Array.IndexOf(ProjectSettings.Layers, layerName);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main =>
            Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * position.x - 1) * tan * aspect, (2 * position.y - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0));
    }
}
