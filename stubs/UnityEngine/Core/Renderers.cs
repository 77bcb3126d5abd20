// Stands in for Unity's renderers (Renderer, SpriteRenderer, LineRenderer, TrailRenderer, ParticleSystemRenderer), ParticleSystem and Animator: state only, nothing drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_material;
        internal MaterialPropertyBlock m_propertyBlock;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material material
        {
            // The first read makes a new blank Material; Unity's getter instead returns a copy of
            // the renderer's shared material.
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) => m_propertyBlock = properties;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] m_positions = new Vector3[2];

        public Color startColor { get; set; } = new Color(1f, 1f, 1f, 1f);
        public Color endColor { get; set; } = new Color(1f, 1f, 1f, 1f);

        public void SetPosition(int index, Vector3 position) => m_positions[index] = position;
    }

    public sealed class TrailRenderer : Renderer { }

    public sealed class ParticleSystemRenderer : Renderer { }

    public sealed class ParticleSystem : Component
    {
        internal float m_duration = 5f;
        internal bool m_playing;

        public MainModule main => new MainModule(this);

        public void Play() => m_playing = true;
        public void Stop() => m_playing = false;
        public void Pause() => m_playing = false;
        public void Clear() { }

        public struct MainModule
        {
            private readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem system) { m_system = system; }

            public float duration
            {
                get { return m_system.m_duration; }
                set { m_system.m_duration = value; }
            }
        }
    }

    public class Animator : Behaviour { }
}
