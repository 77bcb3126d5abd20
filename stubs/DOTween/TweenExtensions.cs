// Stands in for DOTween's TweenExtensions: controlling a root tween (nested tweens belong to their sequence).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.isKilled || t.sequenceParent != null)
                return;
            if (complete && t.loops >= 0)
                t.Goto(t.FullDuration);
            t.isKilled = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.sequenceParent == null)
                t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.sequenceParent == null)
                t.isPlaying = true;
            return t;
        }
    }
}
