// Stand-in for Unity's 2D physics: not Unity. Nothing is simulated: bodies move only when a script or
// the host moves them; the engine's contacts are all it does.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, drag, angularDrag;
        bool kinematic;

        /// <summary>Going kinematic stops the body.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                {
                    velocity = Vector2.zero;
                    angularVelocity = 0;
                }
            }
        }

        /// <summary>An impulse adds force / mass to the velocity; the mass is 1.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse)
                velocity = velocity + force;
        }

        public void WakeUp()
        {
        }
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>Its own body, or else the nearest parent's.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.rigidbody2D != null)
                        return t.rigidbody2D;
                return null;
            }
        }
    }

    /// <summary>An axis-aligned box centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider;
    }
}
