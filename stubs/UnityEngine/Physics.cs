// Stand-in for UnityEngine's physics (no engine here): gravity, Rigidbody integrated by the frame loop, colliders, host-fed contacts, Cloth.
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>There is no collision world here: a line never hits anything.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    public class Rigidbody : Component
    {
        [SerializeField] private Vector3 _velocity;
        [SerializeField] private bool _isKinematic;

        public Vector3 velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        /// <summary>A kinematic body is not moved by the frame loop.</summary>
        public bool isKinematic
        {
            get { return _isKinematic; }
            set { _isKinematic = value; }
        }
    }

    public abstract class Collider : Component
    {
        [SerializeField] private bool _isTrigger;

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }
    }

    public class SphereCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>A contact the host reports through Engine.SendCollision.</summary>
    public class Collision
    {
        internal Collision(Collider collider, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; private set; }

        public Vector3 relativeVelocity { get; private set; }
    }

    public class Cloth : Component
    {
        [SerializeField] private ClothSphereColliderPair[] _sphereColliders = new ClothSphereColliderPair[0];

        public ClothSphereColliderPair[] sphereColliders
        {
            get { return _sphereColliders; }
            set { _sphereColliders = value ?? new ClothSphereColliderPair[0]; }
        }
    }

    public struct ClothSphereColliderPair
    {
        /// <summary>Nothing collides with the cloth here: the sphere is not kept.</summary>
        public ClothSphereColliderPair(SphereCollider a)
        {
        }
    }
}
