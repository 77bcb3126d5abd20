// Stands in for DOTween's Tween: the playhead every tween and sequence shares (start, loops, callbacks, kill).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.AnimationCurve easeCurve;
        internal bool isRelative;
        internal object target;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal Sequence sequenceParent;
        internal bool isPlaying = true;
        internal bool isKilled;
        internal bool isStarted;
        internal bool isComplete;
        internal float position;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        internal float FullDuration
        {
            get { return duration <= 0f ? 0f : loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal bool Dead
        {
            get { return isKilled || (sequenceParent != null && sequenceParent.Dead); }
        }

        internal bool TargetDestroyed
        {
            get { return target is UnityEngine.Object obj && obj == null; }
        }

        // Moves the playhead forward to `to` (time over all loops): starts the tween the first time,
        // renders each loop passed, then fires OnUpdate and, at the end, OnComplete.
        internal void Goto(float to)
        {
            if (Dead)
                return;
            if (TargetDestroyed)
            {
                isKilled = true;
                return;
            }
            float full = FullDuration;
            if (to >= full - 0.00001f)
                to = full;
            if (!isStarted)
            {
                isStarted = true;
                Startup();
                Fire(onStart);
                if (Dead)
                    return;
            }
            float from = position;
            position = to;
            if (duration > 0f)
            {
                int first = LoopOf(from);
                int last = LoopOf(to);
                for (int loop = first; loop <= last; loop++)
                {
                    if (loop != first)
                        Rewind();
                    float local = loop == last ? Math.Min(to - loop * duration, duration) : duration;
                    Render(Math.Max(local, 0f), loop);
                    if (Dead)
                        return;
                }
            }
            else
            {
                Render(0f, 0);
                if (Dead)
                    return;
            }
            Fire(onUpdate);
            if (Dead)
                return;
            if (to >= full && !isComplete)
            {
                isComplete = true;
                Fire(onComplete);
            }
        }

        // As DOTween's safe mode: an error in a callback is reported and the tween goes on.
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                // Writes the error to the process's standard error stream; DOTween's safe mode
                // instead logs it as a warning in Unity's console.
                Console.Error.WriteLine("DOTween callback error: " + e);
            }
        }

        int LoopOf(float t)
        {
            int loop = (int)(t / duration);
            return loops > 0 && loop >= loops ? loops - 1 : loop;
        }

        // Puts a started tween back at its start, as its sequence does when it loops.
        internal void RewindToStart()
        {
            if (!isStarted || isKilled || TargetDestroyed)
                return;
            position = 0f;
            isComplete = false;
            Rewind();
        }

        internal float EaseValue(float x)
        {
            return easeCurve != null ? easeCurve.Evaluate(x) : EaseFunctions.Evaluate(ease, x);
        }

        internal abstract void Startup();

        internal abstract void Render(float time, int loop);

        internal abstract void Rewind();
    }
}
