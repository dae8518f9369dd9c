// Stand-in for the Unity engine's physics, plainly: world-space boxes and spheres, trigger enter / exit at
// each fixed step, and a character controller that moves as an upright box, stands on the ground plane
// y = 0 and is stopped by solid colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1 }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        // World-space bounds; a sphere also gives its centre and radius.
        internal virtual void Bounds(out Vector3 min, out Vector3 max, out float radius)
        {
            min = max = transform.position;
            radius = -1f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// A rotated box becomes the axis-aligned box around its eight transformed corners, so it
        /// covers more space than Unity's box collider, which tests the oriented box itself.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max, out float radius)
        {
            radius = -1f;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size / 2f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Bounds(out Vector3 min, out Vector3 max, out float r)
        {
            Vector3 scale = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            Vector3 c = transform.TransformPoint(center);
            min = c - Vector3.one * r;
            max = c + Vector3.one * r;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded;
        public CollisionFlags collisionFlags;

        internal override void Bounds(out Vector3 min, out Vector3 max, out float r)
        {
            r = -1f;
            Vector3 c = transform.position + center;
            min = c - new Vector3(radius, height / 2f, radius);
            max = c + new Vector3(radius, height / 2f, radius);
        }

        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags = CollisionFlags.None;
            List<Collider> hits = new List<Collider>();
            List<Collider> before = Physics.SolidsTouching(this);
            MoveAxis(new Vector3(motion.x, 0f, 0f), CollisionFlags.Sides, before, hits, ref flags);
            MoveAxis(new Vector3(0f, 0f, motion.z), CollisionFlags.Sides, before, hits, ref flags);
            MoveAxis(new Vector3(0f, motion.y, 0f), motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above, before, hits, ref flags);
            float bottom = transform.position.y + center.y - height / 2f;
            if (bottom <= 0f && motion.y <= 0f)
            {
                transform.position = transform.position + new Vector3(0f, -bottom, 0f);
                flags |= CollisionFlags.Below;
            }
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            foreach (Collider hit in hits)
            {
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = hit });
            }
            return flags;
        }

        void MoveAxis(Vector3 step, CollisionFlags side, List<Collider> before, List<Collider> hits, ref CollisionFlags flags)
        {
            if (step == Vector3.zero) return;
            transform.position = transform.position + step;
            bool blocked = false;
            foreach (Collider solid in Physics.SolidsTouching(this))
            {
                if (before.Contains(solid)) continue;
                blocked = true;
                if (!hits.Contains(solid)) hits.Add(solid);
            }
            if (!blocked) return;
            // The whole step on this axis is undone when it hits something new, so the controller
            // stops short of the obstacle, unlike Unity's controller, which moves up to the point
            // of contact.
            transform.position = transform.position - step;
            flags |= side;
        }
    }

    internal static class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<Collider> LiveColliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    Collider collider = c as Collider;
                    if (collider != null && collider.Live) colliders.Add(collider);
                }
            }
            return colliders;
        }

        static bool Related(Collider a, Collider b)
        {
            for (Transform t = a.transform; t != null; t = t.parent) { if (t == b.transform) return true; }
            for (Transform t = b.transform; t != null; t = t.parent) { if (t == a.transform) return true; }
            return false;
        }

        struct Shape
        {
            public Vector3 min, max;
            public float radius;

            public Shape(Collider c) { c.Bounds(out min, out max, out radius); }
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            return Overlap(new Shape(a), new Shape(b));
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z) return false;
            if (a.radius < 0f && b.radius < 0f) return true;
            if (a.radius >= 0f && b.radius >= 0f) return Vector3.Distance((a.min + a.max) / 2f, (b.min + b.max) / 2f) <= a.radius + b.radius;
            Shape sphere = a.radius >= 0f ? a : b;
            Shape box = a.radius >= 0f ? b : a;
            Vector3 centre = (sphere.min + sphere.max) / 2f;
            Vector3 closest = new Vector3(Math.Max(box.min.x, Math.Min(centre.x, box.max.x)), Math.Max(box.min.y, Math.Min(centre.y, box.max.y)), Math.Max(box.min.z, Math.Min(centre.z, box.max.z)));
            return Vector3.Distance(closest, centre) <= sphere.radius;
        }

        internal static List<Collider> SolidsTouching(CharacterController controller)
        {
            List<Collider> found = new List<Collider>();
            Shape body = new Shape(controller);
            foreach (Collider c in LiveColliders())
            {
                if (c != controller && !c.isTrigger && Overlap(new Shape(c), body) && !Related(c, controller)) found.Add(c);
            }
            return found;
        }

        /// <summary>One fixed step: trigger enter and exit for the pairs that begin or stop overlapping.</summary>
        internal static void Step()
        {
            List<Collider> colliders = LiveColliders();
            Shape[] shapes = new Shape[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) shapes[i] = new Shape(colliders[i]);
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair where one side is a trigger counts in this stub, unlike Unity,
                    // which sends trigger messages only when at least one of the two colliders has
                    // a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && Overlap(shapes[i], shapes[j]) && !Related(a, b)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            HashSet<KeyValuePair<Collider, Collider>> previous = touching;
            touching = now;
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (previous.Contains(pair)) continue;
                pair.Key.gameObject.SendMessage("OnTriggerEnter", pair.Value);
                pair.Value.gameObject.SendMessage("OnTriggerEnter", pair.Key);
            }
            foreach (KeyValuePair<Collider, Collider> pair in previous)
            {
                if (now.Contains(pair) || !pair.Key.Live || !pair.Value.Live) continue;
                pair.Key.gameObject.SendMessage("OnTriggerExit", pair.Value);
                pair.Value.gameObject.SendMessage("OnTriggerExit", pair.Key);
            }
        }
    }
}
