/*
 * A handle dragged horizontally from startPos toward endPos that scrubs a Spine animation on track
 * 10 in step with its position. Drag progress t is the clamped fraction of the x distance covered.
 * On release past 0.9, the animation plays to completion, the handle hides, and onAnimatedOut is
 * invoked. Otherwise the animation runs backwards at double speed and Update slides the handle
 * back with it.
 */
using NaughtyAttributes;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform startPos;
    public Transform endPos;
    public SkeletonGraphic skeletonGraphic;
    public string draggingAnim;

    public OnAnimatedOut onAnimatedOut;
    private TrackEntry anim;

    private float totalDist, currentDist;
    private float totalTime;
    private float t;

    private void Awake()
    {
        totalDist = endPos.position.x - startPos.position.x;
        // The drag range ends at the "revealTrigger" event, not at the animation's end.
        totalTime = skeletonGraphic.GetEventTime(draggingAnim, "revealTrigger");
    }

    private void OnEnable()
    {
        SetButtonPos(0f);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // TimeScale 0 below freezes playback, so OnDrag alone sets the pose.
        anim = skeletonGraphic.AnimationState.SetAnimation(10, draggingAnim, false);
        anim.Reverse = false;
        anim.TimeScale = 0f;
    }

    public void OnDrag(PointerEventData eventData)
    {
        currentDist = Utilities.InputPos().x - startPos.position.x;

        // For example, with startPos x = 0, endPos x = 200 and the pointer at x = 150, t = 0.75
        // and the track sits at 0.75 × totalTime.
        t = Mathf.Clamp01(currentDist / totalDist);

        float trackTime = totalTime * t;
        anim.TrackTime = trackTime;

        SetButtonPos(t);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (t > 0.9f)
        {
            anim.TimeScale = 1f;
            gameObject.SetActive(false);
            anim.Complete += OnFinishedAnimating;
        }
        else
        {
            // With Reverse set, track time counts from the end, so total minus current resumes
            // from the same pose and TimeScale 2 returns twice as fast.
            float currentTime = anim.TrackTime;
            float totalTime = (anim.AnimationEnd - anim.AnimationStart);
            anim.Reverse = true;
            anim.TimeScale = 2f;
            anim.TrackTime = totalTime - currentTime;
        }
    }

    private void Update()
    {
        // Update moves the handle only during the reverse snap-back.
        if (anim != null && anim.Reverse)
        {
            float totalTime = (anim.AnimationEnd - anim.AnimationStart);
            t = Mathf.Clamp01(totalTime - anim.TrackTime);
            SetButtonPos(t);
        }
    }

    private void SetButtonPos(float t)
    {
        Vector2 pos = startPos.position;
        pos.x += totalDist * t;

        transform.position = pos;
    }

    private void OnFinishedAnimating(TrackEntry trackEntry)
    {
        Debug.Log("On finished animating");
        trackEntry.Complete -= OnFinishedAnimating;

        onAnimatedOut?.Invoke();
        skeletonGraphic.AnimationState.SetEmptyAnimations(0f);
    }

    public delegate void OnAnimatedOut();
}
