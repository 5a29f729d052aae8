/*
 * Slides an object horizontally into its resting x from offset units to the left or right. It
 * slides out again on the entry side, or on the other side with animateOutOppositeDirection.
 */
using UnityEngine;

public class SimpleEntryAnimHoriz : EntryAnimBase
{
    [SerializeField] 	private float offset = 500;
    [SerializeField] 	private bool fromLeft = true;

    Vector2 restingPos;

    int tweenId;

    void Awake()
    {
        restingPos = gameObject.transform.localPosition;
    }

    public override void AnimateIn(System.Action onComplete = null)
    {
        animated = true;

        LeanTween.cancel(tweenId);

        Vector3 entryPos = restingPos;
        // For example, with offset 500, resting x 0 and fromLeft, it starts at x = -500; y is kept
        // from the current position.
        entryPos.x += offset * (fromLeft ? -1 : 1);
        entryPos.y = gameObject.transform.localPosition.y;

        gameObject.transform.localPosition = entryPos;

        tweenId = LeanTween.moveLocalX(gameObject, restingPos.x, time).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onComplete)).id;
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

        // The sign is -1 when fromLeft differs from animateOutOppositeDirection, so fromLeft with
        // the opposite flag exits to x = +500.
        tweenId = LeanTween.moveLocalX(gameObject, restingPos.x + offset * ((fromLeft && animateOutOppositeDirection == false) || (!fromLeft && animateOutOppositeDirection == true) ? -1 : 1), time).setEase(easingOut).setOnComplete(onComplete).id;
    }
}
