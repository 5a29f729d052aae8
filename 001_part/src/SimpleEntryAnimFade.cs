/*
 * Fades a UI element's alpha from startAlpha to endAlpha on the way in and back to startAlpha on
 * the way out. It uses a colour value tween for TextMeshProUGUI, alphaText for legacy Text, and
 * RectTransform alpha otherwise. Each animation first cancels the previous tween by its stored id,
 * so in and out calls interrupt each other. When the in-tween ends, OnCompleteAnimIn can chain
 * straight into AnimateOut and can destroy the object afterwards.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SimpleEntryAnimFade : EntryAnimBase
{
    [SerializeField]    private float outDelay;

    [SerializeField]    private float startAlpha;
    [SerializeField]    private float endAlpha = 1;
    [SerializeField]	private bool alwaysResetToStart = true;
    [SerializeField]	private bool destroyAfterAnimating = false;

    RectTransform rt;
    bool isText;

    TextMeshProUGUI TMP;

    int tweenId;

    bool Initialised;

    void Awake()
    {
        InitialiseComponents();
    }

    void InitialiseComponents()
    {
        rt = GetComponent<RectTransform>();
        isText = GetComponent<Text>() != null;

        TMP = GetComponent<TextMeshProUGUI>();
        
        Initialised = true;
    }

    public void SetToStart()
    {
        LeanTween.alphaText(rt, startAlpha, 0);
    }

    public override void AnimateIn(System.Action onAnimatedInCallback = null)
    {
        animated = true;
        LeanTween.cancel(tweenId);

        if (TMP != null)
        {
            Color col = TMP.color;
            col.a = startAlpha;

            // When false, the fade starts from the current alpha.
            if (alwaysResetToStart)
            {
                TMP.color = col;
            }

            Color col2 = col;
            col2.a = endAlpha;

            // Starts from TMP.color rather than col, so with alwaysResetToStart off the fade
            // begins at whatever alpha the text currently has.
            tweenId = LeanTween.value(gameObject, TMP.color, col2, time).setOnUpdate(UpdateColor).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onAnimatedInCallback)).id;
        }
        else if (isText)
        {
            if (alwaysResetToStart)
            {
                LeanTween.alphaText(rt, startAlpha, 0);
            }

            tweenId = LeanTween.alphaText(rt, endAlpha, time).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onAnimatedInCallback)).id;
        }
        else
        {
            if (alwaysResetToStart)
            {
                LeanTween.alpha(rt, startAlpha, 0);
            }

            tweenId = LeanTween.alpha(rt, endAlpha, time).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onAnimatedInCallback)).id;
        }
    }

    void UpdateColor(Color color)
    {
        TMP.color = color;
    }

    public override void OnCompleteAnimIn(System.Action onComplete)
    {
        base.OnCompleteAnimIn(onComplete);

        // The caller's callback has already run through the base call before any out-tween or
        // destruction starts. With both flags set, destruction waits for the out-tween through
        // AutoOnComplete.
        if (animateOutImmediatelyAfter)
        {
            AnimateOut(AutoOnComplete);
        }
        else if(destroyAfterAnimating)
        {
            Destroy(gameObject);
        }
    }

    void AutoOnComplete()
    {
        if (destroyAfterAnimating)
		{
			Destroy(gameObject);
		}
    }

    public override void AnimateOut(System.Action onComplete = null)
    {
        // Covers a call made before Awake has run by looking the components up on demand.
        if (!Initialised)
        {
            InitialiseComponents();
        }

        LeanTween.cancel(tweenId);
        if (TMP != null)
        {
            Color col = TMP.color;
            col.a = startAlpha;

            Color col2 = col;
            col2.a = endAlpha;

            // The TMP out-tween always runs from endAlpha to startAlpha, so text that was mid-fade
            // first jumps to endAlpha.
            tweenId = LeanTween.value(gameObject, col2, col, time).setOnUpdate(UpdateColor).setDelay(outDelay).setEase(easingOut).setOnComplete(onComplete).id;
        }
        else if (isText)
        {
            tweenId = LeanTween.alphaText(rt, startAlpha, time).setDelay(outDelay).setEase(easingOut).setOnComplete(onComplete).id;
        }
        else
        {
            tweenId = LeanTween.alpha(rt, startAlpha, time).setDelay(outDelay).setEase(easingOut).setOnComplete(onComplete).id;
        }
    }
}
