// Stands in for Unity's UnityEngine.Canvas and CanvasGroup: sorting layer, group alpha and raycast blocking.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
    }
}
