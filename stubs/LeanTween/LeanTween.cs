// Stand-in for the LeanTween library: move a GameObject to a world position, then a callback, driven by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal int frame;
    internal bool started;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> active = new List<LTDescr>();
    // Not stepped yet: a tween starts on the frame after the one it is made in.
    static readonly List<LTDescr> pending = new List<LTDescr>();

    // Moves the world position in a straight line at even speed; a time of 0 arrives on the first step.
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = new LTDescr { target = gameObject, to = to, time = time, frame = Time.frameCount };
        pending.Add(d);
        return d;
    }

    // Called by the frame loop after the coroutines; a tween whose object is destroyed is dropped.
    internal static void RunFrame(float dt)
    {
        active.AddRange(pending.FindAll(d => d.frame < Time.frameCount));
        pending.RemoveAll(d => d.frame < Time.frameCount);
        foreach (LTDescr d in active)
        {
            if (d.target == null)
            {
                continue;
            }
            if (!d.started)
            {
                d.started = true;
                d.from = d.target.transform.position;
            }
            d.elapsed += dt;
            if (d.elapsed < d.time - 1e-4f)
            {
                d.target.transform.position = d.from + (d.to - d.from) * (d.elapsed / d.time);
                continue;
            }
            d.target.transform.position = d.to;
            d.target = null;
            try
            {
                d.onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Host.Error(e);
            }
        }
        active.RemoveAll(d => d.target == null);
    }

    internal static void ResetAll()
    {
        active.Clear();
        pending.Clear();
    }
}
