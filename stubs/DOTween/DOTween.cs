// Stand-in for the DOTween library's DOTween class: the running tweens, their frame step and the ease curves.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        // Not stepped yet: a tween starts on the frame after the one it is made in.
        static readonly List<Tween> pending = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// This stub returns nothing, while DOTween's Kill returns the number of tweens it killed.
        /// </summary>
        public static void Kill(object target, bool complete = false)
        {
            foreach (Tween t in Of(target))
            {
                t.Kill(complete);
            }
        }

        /// <summary>
        /// DOTween's Complete also takes withCallbacks and returns a count, and this stub has
        /// neither.
        /// </summary>
        public static void Complete(object target)
        {
            foreach (Tween t in Of(target))
            {
                t.Complete();
            }
        }

        /// <summary>
        /// DOTween's optional alsoCheckIfIsPlaying argument is missing in this stub.
        /// </summary>
        public static bool IsTweening(object target)
        {
            return Of(target).Count > 0;
        }

        internal static void Add(Tween t)
        {
            t.frame = Time.frameCount;
            pending.Add(t);
        }

        // The live tweens (not inside a sequence) on the target, oldest first.
        static List<Tween> Of(object target)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in active)
            {
                if (!t.killed && !t.sequenced && Equals(t.target, target))
                {
                    found.Add(t);
                }
            }
            foreach (Tween t in pending)
            {
                if (!t.killed && !t.sequenced && Equals(t.target, target))
                {
                    found.Add(t);
                }
            }
            return found;
        }

        // Called by the frame loop after the coroutines.
        internal static void RunFrame(float dt)
        {
            active.AddRange(pending.FindAll(t => t.frame < Time.frameCount));
            pending.RemoveAll(t => t.frame < Time.frameCount);
            for (int i = 0; i < active.Count; i++)
            {
                Tween t = active[i];
                if (!t.killed && !t.sequenced && t.Step(dt))
                {
                    t.End();
                }
            }
            active.RemoveAll(t => t.killed || t.sequenced);
            pending.RemoveAll(t => t.killed || t.sequenced);
        }

        internal static void ResetAll()
        {
            active.Clear();
            pending.Clear();
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Host.Error(e);
            }
        }

        // The eased share of the way at time x (0..1); s is the overshoot of the Back eases.
        internal static float Evaluate(Ease ease, float x, float s)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return x;
                case Ease.InBack:
                    return x * x * ((s + 1f) * x - s);
                case Ease.OutBack:
                    x -= 1f;
                    return x * x * ((s + 1f) * x + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    x *= 2f;
                    if (x < 1f)
                    {
                        return 0.5f * (x * x * ((s + 1f) * x - s));
                    }
                    x -= 2f;
                    return 0.5f * (x * x * ((s + 1f) * x + s) + 2f);
                case Ease.InExpo:
                    return x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1f));
                case Ease.OutExpo:
                    return x >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * x);
                case Ease.InOutExpo:
                    if (x <= 0f || x >= 1f)
                    {
                        return x <= 0f ? 0f : 1f;
                    }
                    return x < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * x - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * x);
                case Ease.OutElastic:
                    // Amplitude 1, period 0.3.
                    if (x <= 0f || x >= 1f)
                    {
                        return x <= 0f ? 0f : 1f;
                    }
                    return (float)(Math.Pow(2, -10 * x) * Math.Sin((x - 0.075f) * 2 * Math.PI / 0.3f)) + 1f;
                // Any ease not listed above, OutQuad included (the default here as in DOTween),
                // takes this quadratic ease-out.
                default:
                    return x * (2f - x);
            }
        }
    }
}
