// Stand-in for DOTween's shortcut extensions on Transform, RectTransform, Component and the UI module; the library is not available here.
// Every shortcut tween has its component as target, reads its start value when it starts and really changes the component.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Snap(Vector3 v, bool s) => s ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        static float Snap(float v, bool s) => s ? Mathf.Round(v) : v;

        static Tweener Vec(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping = false)
            => DOTween.To(() => get(), v => set(Snap(v, snapping)), end, duration).SetTarget(t);

        // Tweens one axis (0 x, 1 y, 2 z) of a Vector3 property.
        static Tweener Axis(Transform t, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration, bool snapping = false)
            => DOTween.To(() => get()[axis], v => { var p = get(); p[axis] = Snap(v, snapping); set(p); }, end, duration).SetTarget(t);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => Vec(t, () => t.position, p => t.position = p, endValue, duration, snapping);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => Vec(t, () => t.localPosition, p => t.localPosition = p, endValue, duration, snapping);
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false)
            => Axis(t, () => t.localPosition, p => t.localPosition = p, 2, endValue, duration, snapping);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => Vec(t, () => t.localScale, s => t.localScale = s, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Any mode other than Fast takes the local-axis-add branch in this stub. So
            // FastBeyond360 and WorldAxisAdd behave as LocalAxisAdd here, although DOTween gives
            // each of them its own rotation.
            Quaternion q0 = Quaternion.identity, q1 = Quaternion.Euler(endValue);
            if (mode == RotateMode.Fast) // shortest way to the target angles
                return DOTween.To(() => { q0 = t.localRotation; return 0f; }, p => t.localRotation = p == 1 ? q1 : Quaternion.Slerp(q0, q1, p), 1f, duration).SetTarget(t);
            // LocalAxisAdd: the euler angles are added to the start rotation
            return DOTween.To(() => { q0 = t.localRotation; return Vector3.zero; }, v => t.localRotation = q0 * Quaternion.Euler(v), endValue, duration).SetTarget(t);
        }

        public static Sequence DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
            => Jump(t, () => t.localPosition, p => t.localPosition = p, endValue, jumpPower, numJumps, duration, snapping);

        // Moves straight to the end while hopping numJumps parabolas of height jumpPower.
        static Sequence Jump(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float power, int jumps, float duration, bool snapping)
        {
            Vector3 p0 = Vector3.zero;
            jumps = Math.Max(jumps, 1);
            var tween = DOTween.To(() => { p0 = get(); return 0f; }, p =>
            {
                float f = p * jumps % 1;
                set(p == 1 ? end : Snap(Vector3.LerpUnclamped(p0, end, p) + Vector3.up * (power * 4 * f * (1 - f)), snapping));
            }, 1f, duration).SetEase(Ease.Linear);
            return DOTween.Sequence().Append(tween).SetTarget(t);
        }

        // Goes through the path's world positions (after the current one) at constant speed.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var pts = new List<Vector3>();
            // pathType, pathMode, resolution and gizmoColor are ignored in this stub, so the path
            // is always straight segments. In DOTween, PathType.CatmullRom makes the tween follow
            // a curve through the points.
            return DOTween.To(() => { pts.Add(t.position); pts.AddRange(path); return 0f; }, p => t.position = PathPoint(pts, p), 1f, duration).SetTarget(t);
        }

        static Vector3 PathPoint(List<Vector3> pts, float p)
        {
            if (p >= 1) return pts[pts.Count - 1];
            float d = 0;
            for (int i = 1; i < pts.Count; i++) d += Vector3.Distance(pts[i - 1], pts[i]);
            d *= Math.Max(p, 0);
            for (int i = 1; i < pts.Count; i++)
            {
                float l = Vector3.Distance(pts[i - 1], pts[i]);
                if (d <= l) return l > 0 ? Vector3.LerpUnclamped(pts[i - 1], pts[i], d / l) : pts[i];
                d -= l;
            }
            return pts[pts.Count - 1];
        }

        // Jumps between random offsets (each roughly opposite to the previous one, spread by randomness) and returns to the start.
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90,
            bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => Wave(t, () => t.localPosition, p => t.localPosition = Snap(p, snapping), duration, vibrato, n =>
            {
                // randomnessMode is ignored in this stub, so Harmonic shakes like Full. In
                // DOTween, Harmonic gives a more even spread of offsets.
                var o = new Vector3[n + 1];
                var dir = UnityEngine.Random.onUnitSphere;
                for (int i = 1; i < n; i++)
                {
                    dir = (-dir + UnityEngine.Random.insideUnitSphere * (randomness / 90f)).normalized;
                    o[i] = Vector3.Scale(dir, strength) * (fadeOut ? 1 - (i - 1f) / n : 1);
                }
                return o;
            });

        // Offsets from the start value, piecewise linear through n+1 points (first and last are zero).
        static Tweener Wave(Transform t, Func<Vector3> get, Action<Vector3> set, float duration, int vibrato, Func<int, Vector3[]> offsets)
        {
            Vector3 p0 = Vector3.zero;
            Vector3[] o = null;
            return DOTween.To(() => { p0 = get(); o = offsets(Math.Max(2, (int)(vibrato * duration))); return 0f; }, p =>
            {
                float x = Mathf.Clamp01(p) * (o.Length - 1);
                int i = Math.Min((int)x, o.Length - 2);
                set(p >= 1 ? p0 : p0 + Vector3.LerpUnclamped(o[i], o[i + 1], x - i));
            }, 1f, duration).SetEase(Ease.Linear).SetTarget(t);
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        static Color Alpha(Color c, float a) => new Color(c.r, c.g, c.b, a);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => DOTween.To(() => target.color.a, a => target.color = Alpha(target.color, a), endValue, duration).SetTarget(target);
        public static Tweener DOFade(this Shadow target, float endValue, float duration)
            => DOTween.To(() => target.effectColor.a, a => target.effectColor = Alpha(target.effectColor, a), endValue, duration).SetTarget(target);
    }
}
