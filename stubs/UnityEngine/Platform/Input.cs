// Stand-in for UnityEngine.Input keys: the host presses a key, it is down for the rest of that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        // Engine.PressKey: the key goes down in the coming frame.
        internal static void Press(KeyCode key) { s_down.Add(key); }

        // Engine, at the end of each frame.
        internal static void EndFrame() { s_down.Clear(); }
    }
}
