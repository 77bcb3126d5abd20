// Stand-in for UnityEngine.ContactPoint2D: where two colliders touch.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        internal ContactPoint2D(Vector2 point) { this.point = point; }

        public Vector2 point { get; }
    }
}
