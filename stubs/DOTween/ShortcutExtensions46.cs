// Stands in for DOTween's ShortcutExtensions46: alpha fades of a CanvasGroup and of UI graphics.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.FloatTween(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FadeGraphic(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return FadeGraphic(target, endValue, duration);
        }

        static Tweener FadeGraphic(Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.FloatTween(target, () => target.color.a, a =>
            {
                Color color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration);
        }
    }
}
