// Stand-in for Unity's physics components: Collider (Box, Sphere, Capsule) as world axis-aligned boxes,
// Rigidbody (gravity, forces, MovePosition, integrated by Physics.Step), CharacterController (Move with
// push-out, isGrounded, OnControllerColliderHit), and the Collision / ControllerColliderHit message arguments.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The world axis-aligned box: centre at transform.TransformPoint(center), size scaled by lossyScale.</summary>
        public abstract Bounds bounds { get; }

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        /// <summary>The Rigidbody on this object or its nearest parent (Unity's attachedRigidbody).</summary>
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent(typeof(Rigidbody)) is Rigidbody r) return r;
                return null;
            }
        }
        /// <summary>A capsule along y: radius scaled by the larger of the x and z scales, height by the y scale.</summary>
        internal Bounds Capsule(Vector3 center, float radius, float height)
        {
            Vector3 s = Physics.Abs(transform.lossyScale);
            float r = Math.Abs(radius) * Math.Max(s.x, s.z), h = Math.Max(Math.Abs(height) * s.y, 2f * r);
            return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, h, 2f * r));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds =>
            new Bounds(transform.TransformPoint(center), Vector3.Scale(Physics.Abs(transform.lossyScale), Physics.Abs(size)));
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Physics.Abs(transform.lossyScale);
                float d = 2f * Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z));
                return new Bounds(transform.position, new Vector3(d, d, d));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public override Bounds bounds => Capsule(center, radius, height);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f;
        [NonSerialized] bool grounded;

        public override Bounds bounds => Capsule(center, 0.5f, height);
        /// <summary>The last Move was stopped from below.</summary>
        public bool isGrounded => grounded;

        /// <summary>Moves the transform, pushed out of solid colliders; sends OnControllerColliderHit once per collider hit.
        /// A disabled controller, or one on an inactive object, does not move.</summary>
        public void Move(Vector3 motion)
        {
            if (!Live) return;
            var hits = new List<ControllerColliderHit>();
            grounded = false;
            foreach (var (_, other, normal) in Physics.Sweep(transform, new List<Collider> { this }, motion))
            {
                if (normal.y > 0.5f) grounded = true;
                if (!hits.Any(h => ReferenceEquals(h.collider, other)))
                    hits.Add(new ControllerColliderHit { collider = other, normal = normal, point = Physics.ContactPoint(bounds, other.bounds, normal) });
            }
            foreach (ControllerColliderHit hit in hits) Host.SendAll(gameObject, "OnControllerColliderHit", hit);
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;   // kept as state: bodies never rotate here
        [NonSerialized] public Vector3 velocity;
        [NonSerialized] readonly List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
        [NonSerialized] Vector3? moveTarget;

        public Vector3 position => transform.position;

        /// <summary>Queued for the next physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => forces.Add((force, mode));
        /// <summary>As AddForce: bodies do not rotate, so the position adds no torque.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
        /// <summary>At the next physics step the body goes to this position (instead of moving by its velocity).</summary>
        public void MovePosition(Vector3 position) => moveTarget = position;

        internal void Simulate(float dt)
        {
            Vector3? target = moveTarget;
            moveTarget = null;
            var queued = forces.ToList();
            forces.Clear();
            if (isKinematic)
            {
                if (target.HasValue) transform.position = target.Value;
                return;
            }
            if (useGravity) velocity += Physics.gravity * dt;
            foreach (var (f, mode) in queued)
                velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? f * dt : f;   // mass 1
            Vector3 motion = target.HasValue ? target.Value - transform.position : velocity * dt;
            List<Collider> own = GetComponentsInChildren<Collider>().Where(c => c.Live && !c.isTrigger && ReferenceEquals(c.Body, this)).ToList();
            foreach (var (_, _, normal) in Physics.Sweep(transform, own, motion))
            {
                float into = Vector3.Dot(velocity, normal);
                if (into < 0) velocity -= normal * into;
            }
        }
    }

    /// <summary>The argument of OnCollisionEnter / OnCollisionExit: the other collider.</summary>
    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public Transform transform => collider.transform;
    }

    /// <summary>The argument of OnControllerColliderHit.</summary>
    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }
}
