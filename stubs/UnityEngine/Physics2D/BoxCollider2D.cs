// Stand-in for UnityEngine.BoxCollider2D: a box of size (scaled by the transform) around the collider's center.
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape2D WorldShape()
        {
            Vector2 center = WorldCenter(out Vector2 scale);
            return new Shape2D { center = center, half = new Vector2(size.x * scale.x * 0.5f, size.y * scale.y * 0.5f) };
        }
    }
}
