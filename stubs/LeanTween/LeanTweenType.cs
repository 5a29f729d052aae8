// Stand-in for LeanTween: the easing types and their curves.
using System;

/// <summary>
/// Holds only the ease curves, whereas the library's LeanTweenType also has values such as clamp,
/// pingPong, punch, easeSpring and animationCurve.
/// </summary>
public enum LeanTweenType
{
    notUsed, linear,
    easeInQuad, easeOutQuad, easeInOutQuad,
    easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart,
    easeInQuint, easeOutQuint, easeInOutQuint,
    easeInSine, easeOutSine, easeInOutSine,
    easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc,
    easeInBounce, easeOutBounce, easeInOutBounce,
    easeInBack, easeOutBack, easeInOutBack,
    easeInElastic, easeOutElastic, easeInOutElastic
}

internal static class LeanEase
{
    /// <summary>Eased ratio for t in 0..1; exactly 0 at 0 and 1 at 1.</summary>
    public static float Apply(LeanTweenType type, float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        if (type == LeanTweenType.linear || type == LeanTweenType.notUsed) return t;
        string n = type.ToString();
        string family = n.StartsWith("easeInOut") ? n.Substring(9) : n.Substring(n.StartsWith("easeIn") ? 6 : 7);
        if (n.StartsWith("easeInOut")) return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
        if (n.StartsWith("easeIn")) return In(family, t);
        return 1f - In(family, 1f - t);
    }

    private static float In(string family, float t)
    {
        switch (family)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2);
            case "Expo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            case "Circ": return 1f - (float)Math.Sqrt(1 - t * t);
            case "Back": return 2.70158f * t * t * t - 1.70158f * t * t;
            case "Elastic": return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * 2 * Math.PI / 3));
            case "Bounce": return 1f - BounceOut(1f - t);
            default: return t;
        }
    }

    private static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
