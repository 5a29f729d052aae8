/*
 * Rotates an object around Z from startRotationZ to endRotationZ on the way in and back to
 * startRotationZ on the way out, cancelling any running tween first.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SimpleEntryAnimRotate : EntryAnimBase
{
    [SerializeField] 	private float startRotationZ = 180;
    [SerializeField] 	private float endRotationZ;
    [SerializeField] 	private bool alwaysResetToStart = true;
    [SerializeField]    private float outSpeedMultiplier = 1;

    int tweenId;

    public override void AnimateIn(System.Action onComplete)
    {
        animated = true;

        LeanTween.cancel(tweenId);

        if (alwaysResetToStart)
		{
			// Sets world euler angles, so any X and Y rotation on the object is cleared.
			gameObject.transform.eulerAngles = new Vector3(0, 0, startRotationZ);
		}
        
        tweenId = LeanTween.rotateZ(gameObject, endRotationZ, time).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onComplete)).id;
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

        // The out duration is time divided by outSpeedMultiplier: 0.8 s / 2 = 0.4 s.
        tweenId = LeanTween.rotateZ(gameObject, startRotationZ, time / outSpeedMultiplier).setEase(easingOut).setOnComplete(onComplete).id;
    }
}
