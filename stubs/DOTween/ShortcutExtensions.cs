// Stands in for DOTween's ShortcutExtensions: tweens of a Transform, and kill/pause of a component's tweens.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored by DOMove, DOMoveX and DOMoveY in this stub, unlike DOTween, which
        /// rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>
        /// DOMoveX and DOMoveY tween one float here and are typed as Tweener; DOTween tweens the
        /// whole position with an axis constraint and returns a Vector3 TweenerCore.
        /// </summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.x, x =>
            {
                Vector3 position = target.position;
                position.x = x;
                target.position = position;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.y, y =>
            {
                Vector3 position = target.position;
                position.y = y;
                target.position = position;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Vector3Tween(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.Roots())
            {
                if (tween.target != (object)target)
                    continue;
                tween.Kill(complete);
                count++;
            }
            return count;
        }

        public static int DOPause(this Component target)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.Roots())
            {
                if (tween.target != (object)target || !tween.isPlaying)
                    continue;
                tween.isPlaying = false;
                count++;
            }
            return count;
        }

        internal static Tweener Vector3Tween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration,
                (a, b) => a + b, (a, b, t) => a + (b - a) * t);
        }

        internal static Tweener FloatTween(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, VectorOptions>(target, getter, setter, endValue, duration,
                (a, b) => a + b, (a, b, t) => a + (b - a) * t);
        }
    }
}
