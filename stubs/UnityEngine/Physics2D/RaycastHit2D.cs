// Stand-in for UnityEngine.RaycastHit2D: one collider a ray met.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider2D collider { get; }
        public Vector2 point { get; }
        public Vector2 normal { get; }
        public float distance { get; }
        /// <summary>
        /// A default hit throws here, whereas Unity's gives null.
        /// </summary>
        public Transform transform => collider.transform;
    }
}
