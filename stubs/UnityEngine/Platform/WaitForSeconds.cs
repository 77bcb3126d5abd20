// Stand-in for UnityEngine.WaitForSeconds: the coroutine runner waits this many seconds of scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
