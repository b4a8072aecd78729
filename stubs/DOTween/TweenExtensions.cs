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
        public static T SetId<T>(this T t, object id) where T : Tween => Set(t, x => x.id = id);
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween => Set(t, x => x.relative = isRelative);
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onComplete = action);
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onUpdate = action);
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onKill = action);
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onStart = action);
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onStepComplete = action);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
        public static void Complete(this Tween t) => t?.Finish();
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = false;
            return t;
        }
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = true;
            return t;
        }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;
        public static float Duration(this Tween t, bool includeLoops = true)
            => t == null ? 0 : !includeLoops ? t.duration : t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
    }
}
