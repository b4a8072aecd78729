// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions (settings chained on a tween, and control); the library is not available here.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        static T Set<T>(T t, Action<Tween> action) where T : Tween
        {
            if (t != null && t.active) action(t);
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween => Set(t, x => { x.ease = ease; x.curve = null; });
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween => Set(t, x => x.curve = animCurve);
        public static T SetDelay<T>(this T t, float delay) where T : Tween => Set(t, x => x.delay = delay);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
            => Set(t, x => { x.loops = loops == 0 ? 1 : loops; x.loopType = loopType; });
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => Set(t, x => x.independent = isIndependentUpdate);
        public static T SetTarget<T>(this T t, object target) where T : Tween => Set(t, x => x.target = target);
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onComplete = action);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
    }
}
