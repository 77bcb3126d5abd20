// Stands in for DOTween's DG.Tweening.Core.TweenerCore: a Tweener over a getter and a setter.
using System;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly T1 endValue;
        readonly Func<T1, T1, T1> add;
        readonly Func<T1, T1, float, T1> lerp;
        T1 startValue;
        T1 finalValue;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T1 endValue, float duration,
            Func<T1, T1, T1> add, Func<T1, T1, float, T1> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.add = add;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
            finalValue = isRelative ? add(startValue, endValue) : endValue;
        }

        internal override void Apply(float easedTime)
        {
            setter(lerp(startValue, finalValue, easedTime));
        }
    }
}
