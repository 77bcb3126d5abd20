// Stands in for Unity's asset types TextAsset, Sprite, AudioClip, Font, Material and MaterialPropertyBlock (art is a blank placeholder).
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class Font : Object
    {
        internal Font() { }
    }

    /// <summary>
    /// A Material can be made here with no shader; Unity's constructors take a shader or a material
    /// to copy.
    /// </summary>
    public class Material : Object
    {
        internal readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => m_floats[name] = value;
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => m_colors[name] = value;
    }
}
