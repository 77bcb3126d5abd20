// Stands in for Unity's UnityEngine.UI.Image: its sprite and fill amount (nothing drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }
}
