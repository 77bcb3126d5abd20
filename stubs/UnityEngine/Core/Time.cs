// Stands in for Unity's UnityEngine.Time: one fixed step of 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime => Engine.FrameStep * timeScale;

        /// <summary>
        /// Unity smooths deltaTime over frames; here it is deltaTime itself.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;

        public static float time => (float)s_time;
    }
}
