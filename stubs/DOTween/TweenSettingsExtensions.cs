// Stands in for DOTween's TweenSettingsExtensions: building sequences and setting a tween's ease, loops and callbacks.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Unlike DOTween, which leaves a null or killed tween untouched in these methods, this stub
    /// has no such check, so setting on a null tween throws.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.duration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.lastInsertTime, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.lastInsertTime = s.duration;
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.InsertCallback(s.duration, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            s.InsertCallback(atPosition, callback);
            return s;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.easeCurve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easeCurve = animCurve;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.isStarted || t.sequenceParent != null)
                return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            return t.SetRelative(true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (!t.isStarted)
                t.isRelative = isRelative;
            return t;
        }
    }
}
