// Stands in for Unity's UnityEngine.UI.Text: the string shown, its font, size and alignment (the host's "screen" prints it).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
    }
}
