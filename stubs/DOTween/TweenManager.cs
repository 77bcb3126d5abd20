// Stands in for DOTween's TweenManager: the live root tweens, advanced once a frame on the engine's afterUpdate.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> live = new List<Tween>();
        static readonly List<Tween> fresh = new List<Tween>();
        static bool hooked;

        internal static void Hook()
        {
            if (hooked)
                return;
            hooked = true;
            Engine.afterUpdate += Update;
            Engine.onReset += Clear;
        }

        internal static void Add(Tween tween)
        {
            Hook();
            fresh.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            live.Remove(tween);
            fresh.Remove(tween);
        }

        // Root tweens still alive (made this frame included), for the shortcuts that act by target.
        internal static List<Tween> Roots()
        {
            List<Tween> roots = new List<Tween>();
            foreach (Tween tween in live)
                if (!tween.isKilled)
                    roots.Add(tween);
            foreach (Tween tween in fresh)
                if (!tween.isKilled)
                    roots.Add(tween);
            return roots;
        }

        // Tweens made during a frame start moving on the next one.
        static void Update()
        {
            float delta = Time.deltaTime * DOTween.timeScale;
            foreach (Tween tween in live.ToArray())
            {
                if (tween.isKilled || !tween.isPlaying)
                    continue;
                if (tween.TargetDestroyed)
                {
                    tween.isKilled = true;
                    continue;
                }
                tween.Goto(tween.position + delta);
                if (tween.isComplete)
                    tween.isKilled = true;
            }
            live.AddRange(fresh);
            fresh.Clear();
            live.RemoveAll(tween => tween.isKilled);
        }

        static void Clear()
        {
            foreach (Tween tween in live)
                tween.isKilled = true;
            foreach (Tween tween in fresh)
                tween.isKilled = true;
            live.Clear();
            fresh.Clear();
            DOTween.timeScale = 1f;
        }
    }
}
