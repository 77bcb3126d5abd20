// Stand-in for UnityEngine.Debug: the two members the game's own Debug class forwards to (a release build, no console).
namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static bool developerConsoleVisible { get; set; }
    }
}
