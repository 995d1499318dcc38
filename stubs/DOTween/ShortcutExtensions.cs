// Stand-in for the DOTween library's shortcut (DO...) and settings extension methods.
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // The snapping flags are false at every call site, so values are never rounded.
        public static Tweener DOMove(this Transform t, Vector3 to, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () => t.position, v => t.position = v, s => to);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () => t.localPosition, v => t.localPosition = v, s => to);
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration, bool snapping = false)
        {
            return Float(t, duration, () => t.localPosition.x, x =>
            {
                Vector3 p = t.localPosition;
                p.x = x;
                t.localPosition = p;
            }, to);
        }

        public static Tweener DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false)
        {
            return Float(t, duration, () => t.localPosition.y, y =>
            {
                Vector3 p = t.localPosition;
                p.y = y;
                t.localPosition = p;
            }, to);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 to, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, s => to);
        }

        public static Tweener DOScale(this Transform t, float to, float duration)
        {
            return t.DOScale(Vector3.one * to, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, duration, () => t.localScale, v => t.localScale = v, s => to);
        }

        public static Tweener DOScaleX(this Transform t, float to, float duration)
        {
            return Float(t, duration, () => t.localScale.x, x =>
            {
                Vector3 p = t.localScale;
                p.x = x;
                t.localScale = p;
            }, to);
        }

        public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, s => EndAngles(s, to, mode));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, s => EndAngles(s, to, mode));
        }

        // Fast: the shortest way to the angles; FastBeyond360: straight to the angles as given, full
        // turns included; LocalAxisAdd: the angles added to the start.
        static Vector3 EndAngles(Vector3 s, Vector3 to, RotateMode mode)
        {
            // LocalAxisAdd here adds to the start Euler angles, whereas DOTween rotates about the
            // object's local axes.
            if (mode == RotateMode.LocalAxisAdd)
            {
                return s + to;
            }
            if (mode == RotateMode.FastBeyond360)
            {
                return to;
            }
            return s + new Vector3(Shortest(s.x, to.x), Shortest(s.y, to.y), Shortest(s.z, to.z));
        }

        static float Shortest(float from, float to)
        {
            float d = ((to - from) % 360f + 360f) % 360f;
            return d > 180f ? d - 360f : d;
        }

        // Shakes in x and y (the game is 2D) around the start, fading out, and ends on the start.
        // randomness 90 (every call site) means any direction, which is what Random gives here.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false)
        {
            // Every shake fades out here, because DOTween's fadeOut parameter is missing.
            Vector3[] points = Shake(duration, vibrato, () => new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * strength);
            return new Tweener(t, duration, () => t.localPosition, v => t.localPosition = v, s => s, (s, x) => s + Along(points, x));
        }

        // Shakes the z angle (the game is 2D) around the start, fading out, and ends on the start.
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness)
        {
            // DOShakeRotation has no defaults in this stub, whereas DOTween's defaults to strength
            // 90, vibrato 10 and randomness 90.
            Vector3[] points = Shake(duration, vibrato, () => new Vector3(0f, 0f, Random.Range(-1f, 1f) * strength));
            return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, s => s, (s, x) => s + Along(points, x));
        }

        // vibrato shakes a second, each to a random offset, their size falling to 0 by the end.
        static Vector3[] Shake(float duration, int vibrato, Func<Vector3> offset)
        {
            Vector3[] points = new Vector3[Math.Max(2, (int)Math.Round(vibrato * duration)) + 1];
            for (int i = 1; i < points.Length - 1; i++)
            {
                points[i] = offset() * (1f - (float)i / (points.Length - 1));
            }
            return points;
        }

        static Vector3 Along(Vector3[] points, float x)
        {
            float at = Math.Clamp(x, 0f, 1f) * (points.Length - 1);
            int i = Math.Min((int)at, points.Length - 2);
            return points[i] + (points[i + 1] - points[i]) * (at - i);
        }

        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f, bool snapping = false)
        {
            return new Tweener(t, duration, () => t.localPosition, v => t.localPosition = v, s => s, Punch(punch, duration, vibrato, elasticity));
        }

        /// <summary>
        /// Elasticity is fixed at 1 in this stub for DOPunchRotation and DOPunchScale, while
        /// DOTween gives both an elasticity parameter that defaults to 1.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10)
        {
            return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, s => s, Punch(punch, duration, vibrato, 1f));
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10)
        {
            return new Tweener(t, duration, () => t.localScale, v => t.localScale = v, s => s, Punch(punch, duration, vibrato, 1f));
        }

        // Out towards start + punch, then swinging back and forth (vibrato swings a second; elasticity
        // 0..1 scales the swings past the start) with falling size, ending on the start.
        static Func<Vector3, float, Vector3> Punch(Vector3 punch, float duration, int vibrato, float elasticity)
        {
            float swings = Math.Max(1f, vibrato * duration);
            return (s, x) =>
            {
                float wave = (float)Math.Sin(x * swings * Math.PI);
                return s + punch * ((1f - x) * (wave < 0f ? wave * elasticity : wave));
            };
        }

        public static Tweener DOFade(this SpriteRenderer r, float to, float duration)
        {
            return Float(r, duration, () => r.color.a, a =>
            {
                Color c = r.color;
                c.a = a;
                r.color = c;
            }, to);
        }

        public static Tweener DOFade(this Graphic g, float to, float duration)
        {
            return Float(g, duration, () => g.color.a, a =>
            {
                Color c = g.color;
                c.a = a;
                g.color = c;
            }, to);
        }

        public static Tweener DOFade(this CanvasGroup g, float to, float duration)
        {
            return Float(g, duration, () => g.alpha, a => g.alpha = a, to);
        }

        public static Tweener DOFade(this AudioSource a, float to, float duration)
        {
            return Float(a, duration, () => a.volume, v => a.volume = v, to);
        }

        static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float to)
        {
            return new Tweener(target, duration, () => new Vector3(get(), 0f, 0f), v => set(v.x), s => new Vector3(to, 0f, 0f));
        }

        /// <summary>
        /// This stub returns nothing, while DOTween's DOKill returns how many tweens it killed.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.Kill(target, complete);
        }

        /// <summary>
        /// DOTween's DOComplete also takes withCallbacks and returns a count, and this stub has
        /// neither.
        /// </summary>
        public static void DOComplete(this Component target)
        {
            DOTween.Complete(target);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// SetEase extends only Tweener here, so a Sequence cannot take an ease, while DOTween
        /// allows it on any tween.
        /// </summary>
        public static Tweener SetEase(this Tweener t, Ease ease, float overshoot = 1.70158f)
        {
            t.ease = ease;
            t.overshoot = overshoot;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            t.wait = delay;
            return t;
        }

        // -1 loops forever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // There is no LoopType argument in this stub, so DOTween's Yoyo and Incremental loops
            // are missing.
            t.loops = loops;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback callback) where T : Tween
        {
            t.onStart = callback;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback callback) where T : Tween
        {
            t.onUpdate = callback;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback callback) where T : Tween
        {
            t.onComplete = callback;
            return t;
        }
    }
}
