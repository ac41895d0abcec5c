// A plain stand-in for the Unity engine, not Unity: sphere colliders, bodies that move, overlap
// messages and rays. No navmesh and no solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual float Radius => 0.5f;
    }

    public class SphereCollider : Collider { public float radius = 0.5f; internal override float Radius => radius; }
    public class CapsuleCollider : Collider { public float radius = 0.5f; internal override float Radius => radius; }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Every collider is treated as a sphere around its transform's position. A box counts as a
        /// sphere of half its largest side, unlike Unity, which tests the box's real shape and
        /// centre.
        /// </summary>
        internal override float Radius => System.Math.Max(size.x, System.Math.Max(size.y, size.z)) / 2;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
        /// <summary>
        /// Moves by the full motion with no collision or sliding, unlike Unity's
        /// CharacterController.Move, which stops at colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        [System.NonSerialized] private Vector3 force;
        public void AddForce(Vector3 f) => force += f;
        /// <summary>
        /// No gravity or drag is applied here, unlike a Unity Rigidbody, which by default falls
        /// under gravity.
        /// </summary>
        internal void Step(float dt)
        {
            velocity += force / mass * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public Collision(Collider collider) { this.collider = collider; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }

        private static Collider[] Colliders() =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

        // Every enabled collider that the ray's line passes through.
        public static RaycastHit[] RaycastAll(Ray ray) => Colliders()
            .Where(c => Vector3.Distance(ray.GetPoint(System.Math.Max(0, Vector3.Dot(c.transform.position - ray.origin, ray.direction))), c.transform.position) <= c.Radius)
            .Select(c => new RaycastHit { collider = c }).ToArray();

        internal static void Step(float dt)
        {
            foreach (GameObject g in Engine.Live().Where(g => g.activeInHierarchy))
            {
                g.GetComponent<Rigidbody>()?.Step(dt);
                AI.NavMeshAgent agent = g.GetComponent<AI.NavMeshAgent>();
                if (agent != null && agent.enabled) agent.Step(dt);
            }
            Collider[] all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (Related(a.transform, b.transform) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Any touching pair gets messages here, even one without a Rigidbody, which
                    // Unity would need before sending them.
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision(a));
                    }
                }
            // Only pairs with a trigger get an exit message. Unity also sends OnCollisionExit and
            // the Stay messages, which this stub never sends.
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                if (a != null && b != null)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b);
                    b.gameObject.SendMessage("OnTriggerExit", a);
                }
            }
            touching = now;
        }

        // An object and its own children never collide.
        private static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [System.NonSerialized] private Vector3 target;
        [System.NonSerialized] private bool hasPath;
        public Vector3 destination { get => target; set { target = value; hasPath = true; } }

        // Walks straight to the destination, along the ground.
        internal void Step(float dt)
        {
            if (!hasPath) return;
            // The agent moves at full speed from the first step and stops exactly on the goal.
            // Unity's agent accelerates and brakes.
            Vector3 goal = new Vector3(target.x, transform.position.y, target.z);
            transform.position = Vector3.MoveTowards(transform.position, goal, speed * dt);
            hasPath = transform.position != goal;
        }
    }
}
