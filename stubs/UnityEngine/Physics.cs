// A stand-in for the Unity engine: plain physics over axis-aligned boxes, character movement and
// navigation agents.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>An axis-aligned box: world position +- size x scale / 2.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position - Vector3.Scale(size, transform.lossyScale) / 2;
        internal Vector3 Max => transform.position + Vector3.Scale(size, transform.lossyScale) / 2;
        internal Rigidbody Body => GetComponentInParent<Rigidbody>();
        /// <summary>Colliders of one body never touch each other.</summary>
        internal bool SameBody(Collider o) => Body != null && Body == o.Body;

        internal bool Overlaps(Collider o, bool withY = true) =>
            Min.x < o.Max.x && o.Min.x < Max.x && Min.z < o.Max.z && o.Min.z < Max.z && (!withY || (Min.y < o.Max.y && o.Min.y < Max.y));

        /// <summary>Ends a downward move from oldBottom on the highest solid top it reached; true if it did.</summary>
        internal bool Land(float oldBottom)
        {
            float top = float.NegativeInfinity, bottom = Min.y;
            foreach (Collider o in Physics.Colliders())
                if (!o.isTrigger && o != this && !SameBody(o) && Overlaps(o, false)
                    && oldBottom >= o.Max.y - 1e-4f && bottom <= o.Max.y + 1e-4f)
                    top = System.MathF.Max(top, o.Max.y);
            if (float.IsNegativeInfinity(top)) return false;
            transform.position += new Vector3(0, top - bottom, 0);
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, maxAngularVelocity = 7;
        public bool useGravity = true, isKinematic;

        static Vector3 Change(Vector3 f, ForceMode mode, float mass) =>
            mode == ForceMode.Impulse ? f / mass : mode == ForceMode.VelocityChange ? f : mode == ForceMode.Acceleration ? f * Time.fixedDeltaTime : f / mass * Time.fixedDeltaTime;

        public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode, mass); }

        /// <summary>Torque about the body's own axes; the inertia is taken as 1.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * Change(torque, mode, 1);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        internal void Step()
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            if (useGravity) velocity.y -= 9.81f * dt;
            Collider box = GetComponent<Collider>();
            float oldBottom = box ? box.Min.y : 0;
            // Only a landing on a solid top is resolved after this move, so a body passes through
            // other boxes sideways and from below, while Unity's solver pushes overlapping solid
            // colliders apart in every direction.
            transform.position += velocity * dt;
            if (angularVelocity.magnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 180f / System.MathF.PI, angularVelocity) * transform.rotation;
            if (box && velocity.y <= 0 && box.Land(oldBottom)) velocity.y = 0;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion; grounded when it comes to rest on a solid top.</summary>
        public void Move(Vector3 motion)
        {
            float oldBottom = Min.y;
            // The motion is applied in full with no sliding or blocking, unlike Unity's
            // CharacterController.Move, which stops the controller or slides it along the
            // colliders it hits.
            transform.position += motion;
            isGrounded = motion.y <= 0 && Land(oldBottom);
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders()
        {
            var all = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<Collider>() is Collider c) all.Add(c);
            return all;
        }

        /// <summary>Hits a collider box within maxDistance, skipping those that contain the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            direction = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.Min, max = c.Max;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int a = 0; a < 3; a++)
                {
                    float o = a == 0 ? origin.x : a == 1 ? origin.y : origin.z, d = a == 0 ? direction.x : a == 1 ? direction.y : direction.z;
                    float lo = a == 0 ? min.x : a == 1 ? min.y : min.z, hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
                    inside &= o >= lo && o <= hi;
                    if (System.MathF.Abs(d) < 1e-6f) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = System.MathF.Max(near, System.MathF.Min(t1, t2));
                    far = System.MathF.Min(far, System.MathF.Max(t1, t2));
                }
                if (!inside && near <= far) return true;
            }
            return false;
        }

        /// <summary>Moves the bodies and agents, then sends Enter for pairs that start to overlap and
        /// OnTriggerExit for trigger pairs that stop. Only pairs with a moving side (a Rigidbody that is
        /// not kinematic, or a CharacterController) are checked.</summary>
        internal static void Step()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy)
                {
                    go.GetComponent<Rigidbody>()?.Step();
                    go.GetComponent<AI.NavMeshAgent>()?.Step();
                }
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                Collider a = all[i];
                if (!(a is CharacterController) && (a.Body == null || a.Body.isKinematic)) continue;
                foreach (Collider b in all)
                    if (b != a && !a.SameBody(b) && a.Overlaps(b))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
            }
            foreach (var (a, b) in now)
                if (contacts.Add((a, b)))
                {
                    if (a.isTrigger || b.isTrigger) { a.gameObject.Send("OnTriggerEnter", b); b.gameObject.Send("OnTriggerEnter", a); }
                    else { a.gameObject.Send("OnCollisionEnter", new Collision(b.gameObject)); b.gameObject.Send("OnCollisionEnter", new Collision(a.gameObject)); }
                }
            // Only trigger pairs get an exit message here; Unity also sends OnCollisionExit when a
            // solid contact ends, and Stay messages every physics step, and this stub sends none
            // of them.
            foreach (var (a, b) in new List<(Collider, Collider)>(contacts))
            {
                if (now.Contains((a, b))) continue;
                contacts.Remove((a, b));
                if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                { a.gameObject.Send("OnTriggerExit", b); b.gameObject.Send("OnTriggerExit", a); }
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination until within stoppingDistance.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3? destination;

        /// <summary>
        /// The destination is always accepted and true is returned, whereas Unity returns false
        /// when the destination cannot be requested, for example for an agent that is not on a
        /// NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }

        internal void Step()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            way.y = 0;
            // The agent moves at full speed at once and never turns its transform, while Unity's
            // agent accelerates and by default rotates toward its path.
            if (way.magnitude > stoppingDistance)
                transform.position += way.normalized * System.MathF.Min(speed * Time.deltaTime, way.magnitude);
        }
    }
}
