// Stands in for the Unity engine's physics: every collider a box, rigidbodies moved by their velocity,
// trigger and collision messages, raycasts and layers. Nothing is pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = ~0) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        /// <summary>The nearest enabled non-trigger collider that the ray enters within maxDistance; not one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            direction = direction.normalized;
            foreach (Collider c in Colliders())
            {
                // Triggers are always skipped here, unlike Unity, whose raycasts hit triggers by
                // default. The default mask ~0 also includes Ignore Raycast, which Unity's default
                // mask leaves out.
                if (c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                float entry = c.Entry(origin, direction);
                if (entry >= 0 && entry <= maxDistance && entry < nearest)
                {
                    nearest = entry;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider is not null;
        }

        internal static List<Collider> Colliders() =>
            Engine.Active().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.Active().SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                Vector3 v = rb.velocity;
                if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
                rb.transform.position += v * Time.fixedDeltaTime;
            }
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
            {
                bool stay = touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, b, stay ? "OnTriggerStay" : "OnTriggerEnter");
                    Tell(b, a, stay ? "OnTriggerStay" : "OnTriggerEnter");
                }
                else if (!stay)
                {
                    // Only OnCollisionEnter is sent. Unity also sends OnCollisionStay while the
                    // colliders touch and OnCollisionExit when they part.
                    Tell(a, new Collision { gameObject = b.gameObject, collider = b }, "OnCollisionEnter");
                    Tell(b, new Collision { gameObject = a.gameObject, collider = a }, "OnCollisionEnter");
                }
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a.alive && b.alive && (a.isTrigger || b.isTrigger))
                {
                    Tell(a, b, "OnTriggerExit");
                    Tell(b, a, "OnTriggerExit");
                }
            touching = now;
        }

        // To every script of the object, enabled or not, as the engine does.
        static void Tell(Collider self, object other, string message)
        {
            foreach (MonoBehaviour s in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (s.alive) Engine.Send(s, message, other);
        }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is set here; Unity's RaycastHit also gives the point, normal and
        /// distance.
        /// </summary>
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled { get => on; set => on = value; }

        internal virtual bool Overlaps(Collider other) => false;
        internal virtual float Entry(Vector3 origin, Vector3 direction) => -1;
    }

    /// <summary>Axis-aligned at the transform's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Vector3 Middle => transform.position + center;

        // Touching edges don't overlap.
        internal override bool Overlaps(Collider other)
        {
            var box = (BoxCollider)other;
            Vector3 gap = Middle - box.Middle;
            for (int i = 0; i < 3; i++)
                if (Math.Abs(gap[i]) >= (size[i] + box.size[i]) / 2) return false;
            return true;
        }

        /// <summary>How far along the ray it enters the box, or -1 when it misses or starts inside.</summary>
        internal override float Entry(Vector3 origin, Vector3 direction)
        {
            if (direction == Vector3.zero) return -1;
            float enter = float.MinValue, leave = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float low = Middle[i] - size[i] / 2, high = Middle[i] + size[i] / 2;
                if (Math.Abs(direction[i]) < 1e-6f)
                {
                    if (origin[i] <= low || origin[i] >= high) return -1;
                    continue;
                }
                float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter < 0 || enter >= leave ? -1 : enter;
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

    /// <summary>Moves by velocity × fixedDeltaTime each physics step; no gravity, no forces.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public struct LayerMask
    {
        // The engine's built-in layers; a new name takes the next user layer.
        static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name with no layer set up, where this stub hands out a new
            // layer.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
