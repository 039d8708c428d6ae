// Stand-in for the Unity engine's physics: axis-aligned boxes, a character controller that stands on
// solid boxes, rigidbody motion and trigger enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 center;

        internal virtual Vector3 HalfSize => new Vector3(0.5f, 0.5f, 0.5f);
        internal Vector3 Min => transform.position + center - HalfSize;
        internal Vector3 Max => transform.position + center + HalfSize;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal bool Overlaps(Collider o)
        {
            Vector3 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        // Moves with a body: a character controller or rigidbody on this object or a parent.
        internal bool Dynamic
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<CharacterController>() != null || t.GetComponent<Rigidbody>() != null) return true;
                return false;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override Vector3 HalfSize => size * 0.5f;
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public bool isGrounded;

        internal override Vector3 HalfSize => new Vector3(radius, height / 2f, radius);

        /// <summary>Moves by motion; coming down onto the top of a solid box, it stands on it.</summary>
        public void Move(Vector3 motion)
        {
            var from = transform.position;
            var to = from + motion;
            float offset = center.y - height / 2f;
            float oldBottom = from.y + offset, newBottom = to.y + offset;
            float ground = float.NegativeInfinity;
            // Unlike Unity, whose Move sweeps a capsule that walls, ceilings and other colliders
            // stop, this stub blocks nothing. It only lands the controller on the top face of a
            // solid, live box when moving down or level, and otherwise sets the position outright.
            if (motion.y <= 0f)
                foreach (var c in Engine.colliders)
                {
                    if (!(c is BoxCollider) || c.isTrigger || !c.Live || c.gameObject == gameObject) continue;
                    Vector3 min = c.Min, max = c.Max;
                    if (to.x + radius <= min.x || to.x - radius >= max.x || to.z + radius <= min.z || to.z - radius >= max.z) continue;
                    if (oldBottom >= max.y - 0.01f && newBottom <= max.y) ground = Math.Max(ground, max.y);
                }
            isGrounded = !float.IsNegativeInfinity(ground);
            if (isGrounded) to.y = ground - offset;
            transform.position = to;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;

        public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        /// <summary>
        /// Unlike Unity, which stops collisions and trigger messages between the two layers in
        /// either order, this stub only records the ordered pair, and Step never reads it.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignoredLayers.Add((layer1, layer2)); else ignoredLayers.Remove((layer1, layer2));
        }

        static bool Related(GameObject a, GameObject b)
        {
            for (var t = a.transform; t != null; t = t.parent) if (t.gameObject == b) return true;
            for (var t = b.transform; t != null; t = t.parent) if (t.gameObject == a) return true;
            return false;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var c in Engine.ActiveObjects.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
            {
                if (c.useGravity) c.velocity += gravity * dt;
                c.transform.position += c.velocity * dt;
            }
            var live = Engine.colliders.Where(c => c.Live).ToList();
            var moving = live.Where(c => c.Dynamic).ToList();
            var movingSet = new HashSet<Collider>(moving);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in moving)
                foreach (var b in live)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger) || (movingSet.Contains(b) && now.Contains((b, a)))) continue;
                    if (Related(a.gameObject, b.gameObject) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b)) || contacts.Contains((b, a))) continue;
                    Notify(a.gameObject, b);
                    Notify(b.gameObject, a);
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(GameObject target, Collider other)
        {
            if (!target.activeInHierarchy) return;
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Engine.CallTrigger(mb, other);
        }
    }
}
