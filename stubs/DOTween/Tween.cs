// Stand-in for the DOTween library's tweens (Tween, Tweener, Sequence), driven by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InOutBack,
        InExpo,
        OutExpo,
        InOutExpo,
        OutElastic,
        OutQuad
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal const float Eps = 1e-4f;

        internal readonly object target;
        internal float duration, delay, wait, elapsed;
        internal int loops = 1, loopsDone, frame;
        internal bool started, killed, sequenced, done;
        internal TweenCallback onStart, onUpdate, onComplete;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            DOTween.Add(this);
        }

        internal bool TargetGone
        {
            get { return target is Object o && o == null; }
        }

        // Takes the start values; loops restart from them.
        internal virtual void Begin()
        {
        }

        // Puts the tween at time t (0..duration) of the current loop; end is true at its very end.
        internal abstract void Goto(float t, bool end);

        // Back to the start of a loop.
        internal virtual void Rewind()
        {
        }

        // Moves the tween on by dt; true once it is over (finished, or dropped because its target is gone).
        internal bool Step(float dt)
        {
            if (killed)
            {
                return true;
            }
            if (TargetGone)
            {
                killed = true;
                return true;
            }
            if (wait > 0f)
            {
                wait -= dt;
                if (wait > Eps)
                {
                    return false;
                }
                dt = Math.Max(0f, -wait);
                wait = 0f;
            }
            if (!started)
            {
                Start();
            }
            elapsed += dt;
            while (elapsed >= duration - Eps)
            {
                Goto(duration, true);
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    DOTween.Call(onUpdate);
                    return true;
                }
                elapsed = duration > Eps ? Math.Max(0f, elapsed - duration) : 0f;
                Rewind();
                if (duration <= Eps)
                {
                    break;
                }
            }
            Goto(elapsed, false);
            DOTween.Call(onUpdate);
            return false;
        }

        void Start()
        {
            started = true;
            Begin();
            DOTween.Call(onStart);
        }

        // Ends a tween that ran to its end: OnComplete, unless it was dropped.
        internal void End()
        {
            if (!killed)
            {
                killed = true;
                DOTween.Call(onComplete);
            }
        }

        // Jumps to the end at once and fires OnComplete.
        internal void Complete()
        {
            if (killed)
            {
                return;
            }
            if (!TargetGone)
            {
                if (!started)
                {
                    Start();
                }
                Goto(duration, true);
            }
            End();
        }

        public void Kill(bool complete = false)
        {
            if (complete)
            {
                Complete();
            }
            killed = true;
        }
    }

    // A tween of one value (held as a Vector3; floats use x) from its start to an end.
    public sealed class Tweener : Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, Vector3> endOf;
        readonly Func<Vector3, float, Vector3> shape;
        Vector3 from, to;

        // endOf gives the end from the start value; shape, when set, gives the value at linear
        // time 0..1 instead of an eased line (shakes and punches).
        internal Tweener(object target, float duration, Func<Vector3> get, Action<Vector3> set,
            Func<Vector3, Vector3> endOf, Func<Vector3, float, Vector3> shape = null) : base(target, duration)
        {
            this.get = get;
            this.set = set;
            this.endOf = endOf;
            this.shape = shape;
        }

        internal override void Begin()
        {
            from = get();
            to = endOf(from);
        }

        internal override void Goto(float t, bool end)
        {
            float x = duration > 0f ? t / duration : 1f;
            if (end)
            {
                set(to);
            }
            else if (shape != null)
            {
                set(shape(from, x));
            }
            else
            {
                set(from + (to - from) * DOTween.Evaluate(ease, x, overshoot));
            }
        }
    }

    // Tweens placed on one timeline; each takes its start values when the sequence reaches it.
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> starts = new List<float>();
        float lastStart, pos;

        internal Sequence() : base(null, 0f)
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastStart, t);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        Sequence Insert(float at, Tween t)
        {
            t.sequenced = true;
            items.Add(t);
            starts.Add(at);
            lastStart = at;
            duration = Math.Max(duration, at + t.delay + t.duration);
            return this;
        }

        internal override void Goto(float t, bool end)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Tween c = items[i];
                if (!c.done && t >= starts[i] - Eps && c.Step(Math.Max(0f, t - Math.Max(pos, starts[i]))))
                {
                    c.done = true;
                    if (!c.killed)
                    {
                        DOTween.Call(c.onComplete);
                    }
                }
            }
            pos = t;
        }

        internal override void Rewind()
        {
            pos = 0f;
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Tween c = items[i];
                if (c.started && !c.killed)
                {
                    c.Goto(0f, false);
                }
                c.done = false;
                c.elapsed = 0f;
                c.loopsDone = 0;
                c.wait = c.delay;
            }
        }
    }
}
