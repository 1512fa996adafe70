// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D and trigger messages):
// a plain stand-in, not Unity: bodies move by gravity, forces and velocity; overlapping boxes send
// OnTriggerEnter2D and OnTriggerExit2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 force;

        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;

        /// <summary>
        /// Degrees about z, turning the transform.
        /// </summary>
        public float rotation
        {
            get => 2 * Mathf.Atan2(transform.rotation.z, transform.rotation.w) * Mathf.Rad2Deg;
            set => transform.rotation = Quaternion.AngleAxis(value, Vector3.forward);
        }

        /// <summary>
        /// Acts over the next physics step, on a dynamic body only.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (new Vector2(0, -9.81f * gravityScale) + force / mass) * dt;
            }
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size => Vector2.zero;
        internal virtual Vector2 Center => transform.position;
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2? assignedSize;

        /// <summary>
        /// By default the size of the SpriteRenderer on its object.
        /// </summary>
        public Vector2 size
        {
            get => assignedSize ?? (GetComponent<SpriteRenderer>()?.bounds.size ?? Vector3.zero);
            set => assignedSize = value;
        }

        public Vector2 offset { get; set; }

        internal override Vector2 Size => size;
        internal override Vector2 Center => (Vector2)transform.position + offset;
    }

    internal static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Moves every active body, then sends trigger messages for each pair of active colliders,
        /// at least one of them on a Rigidbody2D, whose boxes began or stopped overlapping.
        /// </summary>
        internal static void Step(float dt)
        {
            List<GameObject> active = EngineHost.activeObjects.ToList();
            active.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList().ForEach(rb => rb.Step(dt));
            List<Collider2D> colliders = active.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            Vector2[] centers = colliders.Select(c => c.Center).ToArray();
            Vector2[] sizes = colliders.Select(c => c.Size).ToArray();
            bool[] bodies = colliders.Select(c => c.GetComponentInParent<Rigidbody2D>() != null).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((bodies[i] || bodies[j])
                        && System.Math.Abs(centers[i].x - centers[j].x) < (sizes[i].x + sizes[j].x) / 2
                        && System.Math.Abs(centers[i].y - centers[j].y) < (sizes[i].y + sizes[j].y) / 2)
                    {
                        now.Add(colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
                    }
                }
            }
            foreach (var pair in touching.ToList())
            {
                if (!now.Contains(pair) && touching.Remove(pair))
                {
                    Message(pair, "OnTriggerExit2D");
                }
            }
            foreach (var pair in now)
            {
                if (pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy && touching.Add(pair))
                {
                    Message(pair, "OnTriggerEnter2D");
                }
            }
        }

        static void Message((Collider2D a, Collider2D b) pair, string message)
        {
            EngineHost.Send(pair.a.gameObject, message, pair.b);
            EngineHost.Send(pair.b.gameObject, message, pair.a);
        }

        /// <summary>
        /// A deactivated collider drops its overlaps with no message.
        /// </summary>
        internal static void Drop(GameObject node)
        {
            touching.RemoveWhere(p => ReferenceEquals(p.Item1.gameObject, node) || ReferenceEquals(p.Item2.gameObject, node));
        }
    }
}
