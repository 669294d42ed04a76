// Stand-in for the engine's 2D physics: bodies move by their velocity and gravity each fixed step;
// there is no collision solving (the host sends the trigger and collision messages). Written from
// the calls the scripts in src/ make. Not the engine itself.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public static class Physics2D
    {
        public static Vector2 gravity;
        internal static void Reset() => gravity = new Vector2(0, -9.81f);

        /// <summary>
        /// Unlike Unity, this stub tests each enabled collider's axis-aligned bounds instead of its
        /// shape. It returns the first hit in scene order. By default it includes every layer,
        /// while Unity's default leaves out Ignore Raycast.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1, float minDepth = float.NegativeInfinity,
            float maxDepth = float.PositiveInfinity)
        {
            foreach (GameObject go in Host.SceneObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
            {
                float z = go.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;
                foreach (Collider2D c in go.components.OfType<Collider2D>().Where(c => c.enabled))
                {
                    Bounds b = c.bounds;
                    float dx = Math.Max(Math.Max(b.min.x - point.x, point.x - b.max.x), 0);
                    float dy = Math.Max(Math.Max(b.min.y - point.y, point.y - b.max.y), 0);
                    if (dx * dx + dy * dy <= radius * radius) return c;
                }
            }
            return null;
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string name) => Array.IndexOf(Host.layers, name);
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }

    public class Rigidbody2D : Component
    {
        float angle;
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool simulated = true;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        // Not wrapped to 0..360, as the engine keeps it, while the transform follows.
        public float rotation
        {
            get
            {
                float z = transform.eulerAngles.z;
                if (Mathf.Abs(Mathf.DeltaAngle(angle, z)) > 1e-3f) angle = z;
                return angle;
            }
            set
            {
                angle = value;
                Vector3 e = transform.eulerAngles;
                transform.rotation = Quaternion.Euler(e.x, e.y, value);
            }
        }

        public void MoveRotation(float a) => rotation = a;
        /// <summary>
        /// Unity divides a force by the body's mass. This stub has no mass, so it behaves like a
        /// body with Unity's default mass of 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
            => velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        public Vector2 GetRelativeVector(Vector2 relativeVector) => Quaternion.Euler(0, 0, rotation) * (Vector3)relativeVector;

        internal void Simulate(float dt)
        {
            if (!simulated) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);

        internal Bounds BoxBounds(Vector2 size)
        {
            Vector3 h = size * 0.5f, min = Vector3.one * float.MaxValue, max = -min;
            foreach (Vector2 corner in new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(-h.x, h.y), new Vector2(h.x, h.y) })
            {
                Vector3 p = transform.TransformPoint(offset + corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), p.z);
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), p.z);
            }
            return new Bounds((min + max) * 0.5f, new Vector3(max.x - min.x, max.y - min.y, 0));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds => BoxBounds(size);
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public override Bounds bounds
        {
            get
            {
                float minX = points.Min(p => p.x), maxX = points.Max(p => p.x), minY = points.Min(p => p.y), maxY = points.Max(p => p.y);
                Bounds b = BoxBounds(new Vector2(maxX - minX, maxY - minY));
                return new Bounds(b.center + transform.rotation * Vector3.Scale(transform.lossyScale, new Vector3((minX + maxX) / 2, (minY + maxY) / 2)), b.size);
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
        public ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }
    }

    /// <summary>What a collision message carries, seen from the object that receives it.</summary>
    public class Collision2D
    {
        readonly ContactPoint2D[] contacts;

        /// <summary>Host side: the receiver's own collider, the collider it touched, and the contacts.</summary>
        public Collision2D(Collider2D own, Collider2D other, params ContactPoint2D[] contacts)
        {
            otherCollider = own;
            collider = other;
            this.contacts = contacts;
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public ContactPoint2D GetContact(int index) => contacts[index];
    }
}
