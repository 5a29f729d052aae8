/*
 * Fades an object's opacity between startAlpha and endAlpha. It picks one target from the
 * components on the same object, in a fixed order: trail renderer, canvas group, TextMeshPro text,
 * legacy UI Text, then the rect transform through LeanTween. The component lookups are cached
 * once, and each entry point runs them first so that calls made before Awake still find the
 * components. The animate methods build the matching tween and hand it to the base class for
 * timing, easing and completion; GoTo sets the same targets at once.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;

public class SimpleAnimationFade : SimpleAnimation
{
    [ShowIf("HasNoAnimationData")] [SerializeField] private float startAlpha;
    [ShowIf("HasNoAnimationData")] [SerializeField] private float endAlpha = 1;
    [ShowIf("HasNoAnimationData")] [SerializeField] private bool alwaysResetToStartingAlpha = true;

    private CanvasGroup canvasGroup;
    private RectTransform rt;
    private bool isText;
    private TextMeshProUGUI TMP;
    private TrailRenderer trail;
    /// <summary>
    /// Trail alphas are scaled from this copy taken at start-up, so repeated fades multiply the
    /// original values instead of compounding.
    /// </summary>
    private Gradient initialColorGradient;
    private bool Initialised;

    [SerializeField] private FadeAnimationData animationData;

    public override bool HasNoAnimationData()
    {
        return animationData == null;
    }

    protected override void ReadAnimationData()
    {
        // Without an asset the inspector values stay in use and the data is never marked as
        // loaded, so this runs again for each animation.
        if (animationData == null)
            return;

        startAlpha = animationData.startAlpha;
        endAlpha = animationData.endAlpha;
        alwaysResetToStartingAlpha = animationData.alwaysResetToStartingAlpha;
        ReadAnimationData(animationData);
    }

    private void Awake()
    {
        InitialiseComponents();
    }

    private void InitialiseComponents()
    {
        if(Initialised)
            return;
        canvasGroup = GetComponent<CanvasGroup>();
        rt = GetComponent<RectTransform>();
        isText = GetComponent<Text>() != null;
        TMP = GetComponent<TextMeshProUGUI>();
        trail = GetComponent<TrailRenderer>();
        if (trail != null)
            initialColorGradient = trail.colorGradient;
        Initialised = true;
    }

    public override void AnimateIn(Action onComplete = null, bool log = false)
    {
        InitialiseComponents();
        // With resetting on, the fade starts from startAlpha. Without it, canvas group and TMP
        // fades start from their current value, while the trail tweens from startAlpha either way.
        if (alwaysResetToStartingAlpha)
            GoToStart();

        if (trail != null)
            AnimateIn(LeanTween.value(gameObject, startAlpha, endAlpha, timeIn), onComplete)
                .setOnUpdate(SetTrailAlpha);
        else if (canvasGroup != null)
            AnimateIn(LeanTween.value(gameObject, canvasGroup.alpha, endAlpha, timeIn), onComplete)
                .setOnUpdate(UpdateCanvasGroupAlpha);
        else if (TMP != null)
        {
            Color c = TMP.color;
            c.a = endAlpha;
            // Only alpha differs between the two colours, so RGB stays at its value from when the
            // tween began.
            AnimateIn(LeanTween.value(gameObject, TMP.color, c, timeIn), onComplete)
                .setOnUpdate(UpdateTMPColor);
        }
        else if (isText)
            AnimateIn(LeanTween.alphaText(rt, endAlpha, timeIn), onComplete);
        else
            AnimateIn(LeanTween.alpha(rt, endAlpha, timeIn), onComplete);
    }

    private void UpdateTMPColor(Color color)
    {
        TMP.color = color;
    }

    private void UpdateCanvasGroupAlpha(float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    private void SetTrailAlpha(float alpha)
    {
        Gradient gradient = trail.colorGradient;
        GradientColorKey[] colorKeys = gradient.colorKeys;
        GradientAlphaKey[] alphaKeys = gradient.alphaKeys;
        for (int i = 0; i < alphaKeys.Length; i++)
        {
            // An original key alpha of 0.8 at tween value 0.5 becomes 0.4.
            alphaKeys[i].alpha = initialColorGradient.alphaKeys[i].alpha * alpha;
        }
        // The changed gradient is assigned back to the trail so that the change takes effect.
        gradient.SetKeys(colorKeys, alphaKeys);
        trail.colorGradient = gradient;
    }

    public override void AnimateOut(Action onComplete = null, bool log = false)
    {
        InitialiseComponents();
        // Resetting here jumps to endAlpha, so the fade out runs the full range down to
        // startAlpha.
        if (alwaysResetToStartingAlpha)
            GoToEnd();

        if (trail != null)
            AnimateOut(LeanTween.value(gameObject, endAlpha, startAlpha, timeOut), onComplete)
                .setOnUpdate(SetTrailAlpha);
        else if (canvasGroup != null)
            AnimateOut(LeanTween.value(gameObject, canvasGroup.alpha, startAlpha, timeOut), onComplete)
                .setOnUpdate(UpdateCanvasGroupAlpha);
        else if (TMP != null)
        {
            Color c = TMP.color;
            c.a = startAlpha;
            AnimateOut(LeanTween.value(gameObject, TMP.color, c, timeOut), onComplete)
                .setOnUpdate(UpdateTMPColor);
        }
        else if (isText)
            AnimateOut(LeanTween.alphaText(rt, startAlpha, timeOut), onComplete);
        else
            AnimateOut(LeanTween.alpha(rt, startAlpha, timeOut), onComplete);
    }

    public override void GoToStart()
    {
        GoTo(startAlpha);
    }

    public override void GoToEnd()
    {
        GoTo(endAlpha);
    }

    private void GoTo(float alpha)
    {
        InitialiseComponents();
        if (trail != null)
            SetTrailAlpha(alpha);
        else if (canvasGroup != null)
            UpdateCanvasGroupAlpha(alpha);
        else if (TMP != null)
        {
            Color c = TMP.color;
            c.a = alpha;
            UpdateTMPColor(c);
        }
        else if (isText)
            LeanTween.alphaText(rt, alpha, 0);
        else
            LeanTween.alpha(rt, alpha, 0);
    }
}
