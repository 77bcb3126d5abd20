// Stands in for Unity's UnityEngine.RectTransform: a transform with a size (pivot in the middle); here every GameObject has one, so no Transform is ever swapped out.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect => new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y);
    }
}
