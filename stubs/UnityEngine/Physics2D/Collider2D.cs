// Stand-in for UnityEngine.Collider2D: a collider on the object's layer, as an axis-aligned world shape (rotation is not applied).
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        private static int s_nextId;
        internal readonly int id = ++s_nextId;

        // Fields, so Instantiate copies them as the prefab holds them.
        public bool isTrigger;
        public Vector2 offset;

        // The Rigidbody2D on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal Vector2 WorldCenter(out Vector2 scale)
        {
            Vector3 lossy = transform.lossyScale;
            scale = new Vector2(System.Math.Abs(lossy.x), System.Math.Abs(lossy.y));
            Vector3 position = transform.position;
            return new Vector2(position.x + offset.x * lossy.x, position.y + offset.y * lossy.y);
        }

        internal abstract Shape2D WorldShape();
    }

    // A world-space box (center, half size) or circle (center, radius).
    internal struct Shape2D
    {
        public Vector2 center;
        public Vector2 half;
        public float radius;
        public bool circle;
    }
}
