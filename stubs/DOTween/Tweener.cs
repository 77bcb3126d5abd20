// Stands in for DOTween's Tweener: a tween of one value from its start to its end over one loop.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal override void Render(float time, int loop)
        {
            if (duration <= 0f)
            {
                Apply(1f);
                return;
            }
            float t = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - time : time;
            Apply(EaseValue(t / duration));
        }

        internal override void Rewind()
        {
            Apply(0f);
        }

        internal abstract void Apply(float easedTime);
    }
}
