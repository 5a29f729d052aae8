/*
 * Scales an object uniformly from startScale to endScale on the way in and back to startScale on
 * the way out, each call cancelling the previous tween by its stored id.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SimpleEntryAnimScale : EntryAnimBase
{
    [SerializeField]	private float startScale;
    [SerializeField]	private float endScale = 1;
    [SerializeField]	private bool alwaysResetToStart = true;
    [SerializeField]    private float outSpeedMultiplier = 1;

    int tweenId;

    public override void AnimateIn(System.Action onComplete)
    {
        animated = true;

        LeanTween.cancel(tweenId);

        if (alwaysResetToStart)
		{
			// Skipping the reset lets a re-triggered entry continue from the current scale, such
			// as partway through an exit.
			gameObject.transform.localScale = new Vector3(startScale, startScale, startScale);
		}
        
        tweenId = LeanTween.scale(gameObject, new Vector3(endScale, endScale, endScale), time).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onComplete)).id;
    }

    public override void OnCompleteAnimIn(System.Action onComplete)
    {
        base.OnCompleteAnimIn(onComplete);

        if (animateOutImmediatelyAfter)
        {
            AnimateOut();
        }
    }

    public override void AnimateOut(System.Action onComplete = null)
    {
        LeanTween.cancel(tweenId);

        // The exit uses easingOut and time / outSpeedMultiplier, with no start delay.
        tweenId = LeanTween.scale(gameObject, new Vector3(startScale, startScale, startScale), time / outSpeedMultiplier).setEase(easingOut).setOnComplete(onComplete).id;
    }
}
