// Stand-in for UnityEngine.Screen: a portrait phone screen of 720 x 1280 pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }
}
