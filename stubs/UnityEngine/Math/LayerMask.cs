// Stand-in for UnityEngine.LayerMask: the project's layer table (built-in layers and those in src's Layers class).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Bullet", 8 }, { "Shield", 9 }, { "Zombie", 10 }, { "NoBounce", 11 }, { "Slime", 12 },
            { "Freeze", 13 }, { "Flame", 14 }, { "Debug", 31 },
        };

        public static int NameToLayer(string layerName) => s_layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}
