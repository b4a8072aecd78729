// Stand-in for DOTween's core (DOTween, Tween, Tweener, Sequence, delegates and enums); the library is not available here.
// The engine's player loop drives it through DOTween.ManualUpdate once per tick.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, OutQuart, InBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum PathType { Linear }
    public enum PathMode { Ignore, Full3D }
    public enum ShakeRandomnessMode { Full }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
            => new TweenerCore<T> { getter = getter, setter = setter, end = end, duration = duration, lerp = lerp };

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t));
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        // Virtual tween: no getter, the start value is given.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => To(() => startValue, setter, endValue, duration);

        public static Sequence Sequence() => new Sequence();

        static int Each(object targetOrId, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && (targetOrId == null || Equals(t.target, targetOrId)))
                {
                    action(t);
                    n++;
                }
            return n;
        }

        public static int Kill(object targetOrId, bool complete = false) => targetOrId == null ? 0 : Each(targetOrId, t => t.DoKill(complete));
        public static int KillAll(bool complete = false) => Each(null, t => t.DoKill(complete));
        public static bool IsTweening(object targetOrId) => targetOrId != null && Each(targetOrId, t => { }) > 0;

        // Called by the engine's player loop once per tick. Tweens created during this call start at the next one.
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // Every active tween advances here, whatever its update type. DOTween's ManualUpdate
            // advances only tweens set to UpdateType.Manual and leaves the others to the library's
            // own update.
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.Dead) { t.Drop(); continue; }
                t.elapsed += t.independent ? unscaledDeltaTime : deltaTime;
                if (t.elapsed >= t.delay && t.Goto(t.elapsed - t.delay)) t.DoKill(false);
            }
        }
    }

    public abstract class Tween
    {
        public object target;
        internal float delay, duration, elapsed;
        internal int loops = 1, doneLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool independent, active = true, started, complete;
        internal TweenCallback onComplete;

        internal Tween() { DOTween.tweens.Add(this); }

        internal bool Dead => target is UnityEngine.Object o && o == null;
        internal float Span => delay + duration * Math.Max(loops, 1);
        internal virtual void Startup() { }
        internal abstract void Render(float local, int loop);
        internal float E(float t) => curve != null ? curve.Evaluate(t) : t <= 0 ? 0 : t >= 1 ? 1 : Eases.Get(ease, t);

        // Moves to a position on the tween's own timeline (after its delay); returns true once complete.
        internal bool Goto(float pos)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            bool done = duration <= 0 || loops >= 0 && pos >= duration * loops;
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(pos / duration);
            while (doneLoops < loop && active) Render(duration, doneLoops++);
            if (!active) return true;
            Render(done ? duration : pos - loop * duration, loop);
            if (done && active && !complete)
            {
                complete = true;
                onComplete?.Invoke();
            }
            return done;
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && loops >= 0 && !this.complete) Goto(duration * loops);
            if (!active) return;
            Drop();
        }

        // Stops the tween (and a sequence's children) without callbacks.
        internal virtual void Drop()
        {
            active = false;
            DOTween.tweens.Remove(this);
        }
    }

    public abstract class Tweener : Tween { }

    sealed class TweenerCore<T> : Tweener
    {
        internal DOGetter<T> getter;
        internal DOSetter<T> setter;
        internal T start, end;
        internal Func<T, T, float, T> lerp;

        internal override void Startup() => start = getter();

        internal override void Render(float local, int loop)
        {
            float t = duration > 0 ? local / duration : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            float e = E(t);
            setter(e == 1 ? end : e == 0 ? start : lerp(start, end, e));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float time, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float last = -1;
        int curLoop;

        internal Sequence() { ease = Ease.Linear; }

        // Adds at the end of the sequence.
        Sequence Add(Tween tween, TweenCallback callback)
        {
            if (tween != null && (!tween.active || tween == this)) return this;
            float time = duration;
            items.Add((time, tween, callback));
            if (tween != null)
            {
                DOTween.tweens.Remove(tween);
                duration = Math.Max(duration, time + tween.Span);
            }
            return this;
        }

        public Sequence Append(Tween t) => Add(t, null);
        public Sequence AppendCallback(TweenCallback callback) => Add(null, callback);

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Render(float local, int loop)
        {
            if (loop != curLoop)
            {
                curLoop = loop;
                last = -1;
                foreach (var x in items)
                    if (x.tween != null) { x.tween.complete = false; x.tween.doneLoops = 0; }
            }
            if (duration > 0) local = duration * E(local / duration);
            foreach (var x in items.ToArray())
            {
                if (!active) return;
                var t = x.tween;
                if (t == null)
                {
                    if (x.time <= local && x.time > last) x.callback?.Invoke();
                }
                else if (t.active && !t.complete)
                {
                    if (t.Dead) t.Drop();
                    else if (local - x.time >= t.delay) t.Goto(local - x.time - t.delay);
                }
            }
            last = local;
        }

        internal override void Drop()
        {
            base.Drop();
            foreach (var x in items) x.tween?.Drop();
        }
    }

    static class Eases
    {
        // Out curves mirror the In ones: Out(t) = 1 - In(1 - t).
        internal static float Get(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return (float)Math.Pow(t, 2);
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InBounce: return 1 - BounceOut(1 - t);
                default: return 1 - (float)Math.Pow(1 - t, 2); // OutQuad
            }
        }

        static float BounceOut(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }
}
