// Stand-in for LeanTween: LTDescr, one scheduled tween with its chainable settings, stepped by LeanTween each frame.
using System;
using UnityEngine;

/// <summary>
/// Has only a few of the library's LTDescr setters and no setLoopCount or setIgnoreTimeScale, so
/// setLoopPingPong and setLoopClamp are the only way to set how many times a tween runs.
/// </summary>
public class LTDescr
{
    public int id;
    public int uniqueId;

    internal GameObject target;
    internal bool hasTarget, cancelled;
    internal float time, delay, elapsed;
    internal Func<float[]> getFrom, getTo;
    internal Action<float[]> set;
    internal bool angular, follow;

    private float[] from, to;
    private bool started, backward, pingPong, onCompleteOnRepeat;
    private int legsLeft;
    private LeanTweenType ease = LeanTweenType.linear;
    private Action onComplete, onStart;
    internal Action<float> onUpdateFloat;
    internal Action<Vector3> onUpdateVector3;
    internal Action<Color> onUpdateColor;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setEaseInCubic() { return setEase(LeanTweenType.easeInCubic); }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnCompleteOnRepeat(bool isOn) { onCompleteOnRepeat = isOn; return this; }
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }

    /// <summary>Goes to the target and back; loops there-and-back trips, 0 or less for ever.</summary>
    public LTDescr setLoopPingPong(int loops = -1) { pingPong = true; legsLeft = loops > 0 ? loops * 2 - 1 : -1; return this; }

    /// <summary>Restarts from the start each time; loops runs, 0 or less for ever.</summary>
    public LTDescr setLoopClamp(int loops = -1) { pingPong = false; legsLeft = loops > 0 ? loops - 1 : -1; return this; }

    internal void Step(float dt)
    {
        elapsed += dt;
        if (!started)
        {
            if (elapsed < delay - 1e-5f) return;
            elapsed -= delay;
            started = true;
            if (getFrom != null)
            {
                from = getFrom();
                to = getTo();
                if (angular)
                    for (int i = 0; i < to.Length; i++) to[i] = from[i] + ((to[i] - from[i]) % 360f + 540f) % 360f - 180f;
            }
            if (onStart != null) onStart();
        }
        while (!cancelled)
        {
            if (follow) to = getTo();
            float r = elapsed >= time - 1e-5f ? 1f : elapsed / time;
            Apply(backward ? 1f - r : r);
            if (r < 1f || cancelled) return;
            elapsed = time <= 0f ? 0f : elapsed - time;
            if (legsLeft == 0)
            {
                cancelled = true;
                if (onComplete != null) onComplete();
                return;
            }
            if (legsLeft > 0) legsLeft--;
            if (pingPong) backward = !backward;
            if (onCompleteOnRepeat && onComplete != null) onComplete();
            if (time <= 0f) return;
        }
    }

    /// <summary>Sets the value at a ratio of the way; the ends give the exact from and to values.</summary>
    private void Apply(float r)
    {
        if (set == null || from == null) return;
        float e = LeanEase.Apply(ease, r);
        float[] v = new float[from.Length];
        for (int i = 0; i < v.Length; i++) v[i] = r >= 1f ? to[i] : r <= 0f ? from[i] : from[i] + (to[i] - from[i]) * e;
        set(v);
    }
}
