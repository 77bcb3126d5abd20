// Stands in for DOTween's Ease: the eases the game names, with their curves.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only seven eases, and Linear is 0 here, while DOTween's Ease starts with Unset.
    /// </summary>
    public enum Ease
    {
        Linear,
        InCirc,
        OutCirc,
        InExpo,
        OutQuad,
        InOutQuad,
        OutCubic
    }

    internal static class EaseFunctions
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InExpo:
                    return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.OutCubic:
                    return (t - 1f) * (t - 1f) * (t - 1f) + 1f;
                default:
                    return t;
            }
        }
    }
}
