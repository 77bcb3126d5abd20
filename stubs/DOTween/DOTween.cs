// Stands in for DOTween's DOTween: the global time scale and the factories of sequences and generic tweens.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static float timeScale = 1f;

        sealed class Initializer : IDOTweenInit
        {
        }

        /// <summary>
        /// Ignores all three arguments, unlike DOTween, which applies them as defaults.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            TweenManager.Hook();
            return new Initializer();
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new TweenerCore<Vector2, Vector2, VectorOptions>(null, getter, setter, endValue, duration,
                (a, b) => a + b, (a, b, t) => a + (b - a) * t);
        }
    }
}
