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
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum ShakeRandomnessMode { Full, Harmonic }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
            => new TweenerCore<T> { getter = getter, setter = setter, end = end, duration = duration, lerp = lerp, add = add };

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => Make(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t), (a, b) => a + b);
        // Virtual tween: no getter, the start value is given.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => To(() => startValue, setter, endValue, duration);

        public static Sequence Sequence() => new Sequence();

        static int Each(object targetOrId, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && (targetOrId == null || Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    action(t);
                    n++;
                }
            return n;
        }

        public static int Kill(object targetOrId, bool complete = false) => targetOrId == null ? 0 : Each(targetOrId, t => t.DoKill(complete));
        public static int KillAll(bool complete = false) => Each(null, t => t.DoKill(complete));
        internal static int Complete(object targetOrId) => targetOrId == null ? 0 : Each(targetOrId, t => t.Finish());
        public static bool IsTweening(object targetOrId) => targetOrId != null && Each(targetOrId, t => { }) > 0;

        // Called by the engine's player loop once per tick. Tweens created during this call start at the next one.
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.playing) continue;
                if (t.Dead) { t.Drop(); continue; }
                t.elapsed += t.independent ? unscaledDeltaTime : deltaTime;
                if (t.elapsed >= t.delay && t.Goto(t.elapsed - t.delay)) t.DoKill(false);
            }
        }
    }

    public abstract class Tween
    {
        public object target, id;
        internal float delay, duration, elapsed;
        internal int loops = 1, doneLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool independent, relative, active = true, playing = true, started, complete;
        internal TweenCallback onComplete, onUpdate, onKill, onStart, onStepComplete;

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
                onStart?.Invoke();
            }
            bool done = duration <= 0 || loops >= 0 && pos >= duration * loops;
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(pos / duration);
            while (doneLoops < loop && active)
            {
                Render(duration, doneLoops++);
                onStepComplete?.Invoke();
            }
            if (!active) return true;
            Render(done ? duration : pos - loop * duration, loop);
            onUpdate?.Invoke();
            if (done && active && !complete)
            {
                complete = true;
                onStepComplete?.Invoke();
                onComplete?.Invoke();
            }
            return done;
        }

        internal void Finish()
        {
            if (loops >= 0) DoKill(true);
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && loops >= 0 && !this.complete) Goto(duration * loops);
            if (!active) return;
            Drop();
            onKill?.Invoke();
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
        internal Func<T, T, T> add;

        internal override void Startup()
        {
            start = getter();
            if (relative) end = add(start, end);
        }

        internal override void Render(float local, int loop)
        {
            float t = duration > 0 ? local / duration : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            float e = E(t);
            if (loopType == LoopType.Incremental) e += loop;
            setter(e == 1 ? end : e == 0 ? start : lerp(start, end, e));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float time, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float lastStart, last = -1;
        int curLoop;

        internal Sequence() { ease = Ease.Linear; }

        Sequence Add(float time, Tween tween, TweenCallback callback)
        {
            if (tween != null && (!tween.active || tween == this)) return this;
            int i = items.FindIndex(x => x.time > time);
            items.Insert(i < 0 ? items.Count : i, (time, tween, callback));
            lastStart = time;
            if (tween != null)
            {
                DOTween.tweens.Remove(tween);
                duration = Math.Max(duration, time + tween.Span);
            }
            return this;
        }

        public Sequence Append(Tween t) => Add(duration, t, null);
        public Sequence Join(Tween t) => Add(lastStart, t, null);
        public Sequence Insert(float atPosition, Tween t) => Add(atPosition, t, null);
        public Sequence AppendCallback(TweenCallback callback) => Add(duration, null, callback);
        public Sequence InsertCallback(float atPosition, TweenCallback callback) => Add(atPosition, null, callback);

        public Sequence AppendInterval(float interval)
        {
            lastStart = duration;
            duration += interval;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].time + interval, items[i].tween, items[i].callback);
            lastStart += interval;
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
        internal static float Get(Ease e, float t)
        {
            if (e == Ease.Linear) return t;
            if (e == Ease.Unset) e = Ease.OutQuad;
            int f = (e - Ease.InSine) / 3, k = (e - Ease.InSine) % 3;
            return k == 0 ? In(f, t) : k == 1 ? 1 - In(f, 1 - t) : t < 0.5f ? In(f, 2 * t) / 2 : 1 - In(f, 2 - 2 * t) / 2;
        }

        // The "In" curve of each family (Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce);
        // Out and InOut are derived from it.
        static float In(int f, float t)
        {
            switch (f)
            {
                case 0: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case 5: return t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case 6: return 1 - (float)Math.Sqrt(1 - t * t);
                case 7: return t == 0 || t == 1 ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * 2 * Math.PI / 3));
                case 8: return t * t * (2.70158f * t - 1.70158f);
                case 9: return 1 - BounceOut(1 - t);
                default: return (float)Math.Pow(t, f + 1);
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
