// Stand-in for LeanTween: the tween scheduler, stepped once a frame on Engine.Tick with Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs as a static class that is stepped from Engine.Tick and cleared on Engine.Resetting, with no
/// scene object and no cap on the number of tweens. The library runs from a LeanTween
/// MonoBehaviour's Update and logs an error once its maximum number of tweens is in use.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static int lastId;

    static LeanTween()
    {
        Engine.Tick += Update;
        Engine.Resetting += cancelAll;
    }

    private static void Update()
    {
        // Every tween is stepped on scaled Time.deltaTime, whereas the library steps a tween on
        // unscaled time when that tween is set to ignore time scale.
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.cancelled) continue;
            if (d.hasTarget && d.target == null) d.cancelled = true;
            else d.Step(dt);
        }
        tweens.RemoveAll(d => d.cancelled);
    }

    private static LTDescr Push(GameObject go, float time, Func<float[]> from, float[] to, Action<float[]> set)
    {
        LTDescr d = new LTDescr { target = go, hasTarget = !ReferenceEquals(go, null), time = time, getFrom = from, set = set };
        d.getTo = () => (float[])to.Clone();
        d.id = d.uniqueId = ++lastId;
        tweens.Add(d);
        return d;
    }

    private static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    private static Vector3 V3(float[] v) { return new Vector3(v[0], v[1], v[2]); }
    private static float[] C(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
    private static Color C4(float[] v) { return new Color(v[0], v[1], v[2], v[3]); }

    private static LTDescr Vec(GameObject go, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> put, bool angular = false)
    {
        Transform t = go.transform;
        LTDescr d = Push(go, time, () => V(get(t)), V(to), v => put(t, V3(v)));
        d.angular = angular;
        return d;
    }

    private static LTDescr Axis(GameObject go, int axis, float to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> put, bool angular = false)
    {
        Transform t = go.transform;
        LTDescr d = Push(go, time, () => new[] { V(get(t))[axis] }, new[] { to }, v =>
        {
            float[] p = V(get(t));
            p[axis] = v[0];
            put(t, V3(p));
        });
        d.angular = angular;
        return d;
    }

    private static Vector3 Pos(Transform t) { return t.position; }
    private static void Pos(Transform t, Vector3 v) { t.position = v; }
    private static Vector3 LocalPos(Transform t) { return t.localPosition; }
    private static void LocalPos(Transform t, Vector3 v) { t.localPosition = v; }
    private static Vector3 Euler(Transform t) { return t.eulerAngles; }
    private static void Euler(Transform t, Vector3 v) { t.eulerAngles = v; }
    private static Vector3 LocalEuler(Transform t) { return t.localEulerAngles; }
    private static void LocalEuler(Transform t, Vector3 v) { t.localEulerAngles = v; }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Vec(gameObject, to, time, Pos, Pos); }

    /// <summary>Moves towards a transform, following it while it moves.</summary>
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        LTDescr d = Vec(gameObject, to.position, time, Pos, Pos);
        d.getTo = () => V(to.position);
        d.follow = true;
        return d;
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time) { return Axis(gameObject, 0, to, time, Pos, Pos); }
    public static LTDescr moveY(GameObject gameObject, float to, float time) { return Axis(gameObject, 1, to, time, Pos, Pos); }
    public static LTDescr moveZ(GameObject gameObject, float to, float time) { return Axis(gameObject, 2, to, time, Pos, Pos); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Vec(gameObject, to, time, LocalPos, LocalPos); }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Axis(gameObject, 0, to, time, LocalPos, LocalPos); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Axis(gameObject, 1, to, time, LocalPos, LocalPos); }
    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return Axis(gameObject, 2, to, time, LocalPos, LocalPos); }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Vec(gameObject, to, time, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return Vec(gameObject, to, time, Euler, Euler, true); }
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) { return Vec(gameObject, to, time, LocalEuler, LocalEuler, true); }
    public static LTDescr rotateX(GameObject gameObject, float to, float time) { return Axis(gameObject, 0, to, time, Euler, Euler, true); }
    public static LTDescr rotateY(GameObject gameObject, float to, float time) { return Axis(gameObject, 1, to, time, Euler, Euler, true); }
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Axis(gameObject, 2, to, time, Euler, Euler, true); }

    /// <summary>Fades the Image and RawImage colours on the rect and its children.</summary>
    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        return Push(rectTrans.gameObject, time, () =>
        {
            Graphic g = (Graphic)rectTrans.GetComponent<Image>() ?? rectTrans.GetComponent<RawImage>();
            return new[] { g != null ? g.color.a : 1f };
        }, new[] { to }, v =>
        {
            foreach (Graphic g in rectTrans.GetComponentsInChildren<Graphic>(true))
                if (g is Image || g is RawImage) SetAlpha(g, v[0]);
        });
    }

    /// <summary>Fades the UI Text colours on the rect and its children.</summary>
    public static LTDescr alphaText(RectTransform rectTrans, float to, float time)
    {
        return Push(rectTrans.gameObject, time, () =>
        {
            Text text = rectTrans.GetComponent<Text>();
            return new[] { text != null ? text.color.a : 1f };
        }, new[] { to }, v =>
        {
            foreach (Text text in rectTrans.GetComponentsInChildren<Text>(true)) SetAlpha(text, v[0]);
        });
    }

    /// <summary>Tints the Image colours on the rect and its children.</summary>
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        return Push(rectTrans.gameObject, time, () =>
        {
            Image image = rectTrans.GetComponent<Image>();
            return C(image != null ? image.color : Color.white);
        }, C(to), v =>
        {
            foreach (Image image in rectTrans.GetComponentsInChildren<Image>(true)) image.color = C4(v);
        });
    }

    private static void SetAlpha(Graphic g, float a)
    {
        Color c = g.color;
        c.a = a;
        g.color = c;
    }

    public static LTDescr value(float from, float to, float time) { return value(null, from, to, time); }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = Push(gameObject, time, () => new[] { from }, new[] { to }, null);
        d.set = v => { if (d.onUpdateFloat != null) d.onUpdateFloat(v[0]); };
        return d;
    }

    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
    {
        LTDescr d = Push(gameObject, time, () => V(from), V(to), null);
        d.set = v => { if (d.onUpdateVector3 != null) d.onUpdateVector3(V3(v)); };
        return d;
    }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr d = Push(gameObject, time, () => C(from), C(to), null);
        d.set = v => { if (d.onUpdateColor != null) d.onUpdateColor(C4(v)); };
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback) { return delayedCall(null, delayTime, callback); }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Push(gameObject, delayTime, null, new float[0], null).setOnComplete(callback);
    }

    /// <summary>Stops every tween on the object, without their complete callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens)
            if (d.hasTarget && ReferenceEquals(d.target, gameObject)) d.cancelled = true;
    }

    public static void cancel(RectTransform rectTransform) { cancel(rectTransform.gameObject); }

    public static void cancel(int uniqueId)
    {
        foreach (LTDescr d in tweens)
            if (d.uniqueId == uniqueId) d.cancelled = true;
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(d => !d.cancelled && d.hasTarget && ReferenceEquals(d.target, gameObject));
    }

    public static void cancelAll()
    {
        foreach (LTDescr d in tweens) d.cancelled = true;
    }
}
