/*
 * Slides an object vertically into its resting y from offset units below or above, then out again,
 * using a resting position captured once in Awake.
 */
using UnityEngine;

public class SimpleEntryAnimVert : EntryAnimBase
{
    [SerializeField] 	private float offset = 200;
    [SerializeField] 	private bool fromBottom = true;

    /// <summary>
    /// Stored as a Vector2, so positions rebuilt from it get z = 0.
    /// </summary>
    Vector2 restingPos;

    int tweenId;

    void Awake()
    {
        restingPos = gameObject.transform.localPosition;
    }

    public override void AnimateIn(System.Action onComplete)
    {
        animated = true;

        LeanTween.cancel(tweenId);

        // Unlike the horizontal variant, x comes from restingPos. For example, with offset 200,
        // resting y 0 and fromBottom, it starts at y = -200.
        Vector3 entryPos = restingPos;
        entryPos.y += offset * (fromBottom ? -1 : 1);

        gameObject.transform.localPosition = entryPos;

        tweenId = LeanTween.moveLocalY(gameObject, restingPos.y, time).setEase(easing).setDelay(startDelay).setOnComplete(() => OnCompleteAnimIn(onComplete)).id;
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

        // Exits on the side it entered from, or the other side when animateOutOppositeDirection
        // is on.
        tweenId = LeanTween.moveLocalY(gameObject, restingPos.y + offset * ((fromBottom != animateOutOppositeDirection) ? -1 : 1), time).setEase(easingOut).setOnComplete(onComplete).id;
    }
}
