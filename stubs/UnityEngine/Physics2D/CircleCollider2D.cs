// Stand-in for UnityEngine.CircleCollider2D: a circle of radius (scaled by the larger of the transform's x/y scale).
namespace UnityEngine
{
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D WorldShape()
        {
            Vector2 center = WorldCenter(out Vector2 scale);
            return new Shape2D { center = center, radius = radius * System.Math.Max(scale.x, scale.y), circle = true };
        }
    }
}
