// Stands in for Unity's UnityEngine.UI.Graphic: a UI element's color and RectTransform.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
