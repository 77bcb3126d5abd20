// Stands in for DOTween's Sequence: a timeline of nested tweens, intervals and callbacks.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        internal float lastInsertTime;

        internal Sequence()
        {
        }

        internal void Insert(float at, Tween tween)
        {
            if (tween == null || tween.isKilled || tween.sequenceParent != null || tween == this)
                return;
            TweenManager.Remove(tween);
            tween.sequenceParent = this;
            if (tween.loops < 0)
                tween.loops = 1;
            items.Add(new Item { at = at, tween = tween });
            lastInsertTime = at;
            if (at + tween.FullDuration > duration)
                duration = at + tween.FullDuration;
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { at = at, callback = callback });
            lastInsertTime = at;
            if (at > duration)
                duration = at;
        }

        internal override void Startup()
        {
        }

        internal override void Render(float time, int loop)
        {
            foreach (Item item in items)
            {
                if (Dead)
                    return;
                if (time + 0.00001f < item.at)
                    continue;
                if (item.callback != null)
                {
                    if (!item.fired)
                    {
                        item.fired = true;
                        Fire(item.callback);
                    }
                    continue;
                }
                Tween tween = item.tween;
                if (tween.isKilled || tween.isComplete)
                    continue;
                float local = System.Math.Min(System.Math.Max(time - item.at, 0f), tween.FullDuration);
                // Nested tweens only move forward here: an earlier time leaves a started tween
                // where it is unless it has reached its end, whereas DOTween also plays a sequence
                // backward.
                if (!tween.isStarted || local > tween.position || local >= tween.FullDuration)
                    tween.Goto(local);
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].fired = false;
                if (items[i].tween != null)
                    items[i].tween.RewindToStart();
            }
        }
    }
}
