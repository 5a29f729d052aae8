using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Scrolls the scrollbar from 1 to 0 over the set time, and stops for good once the user drags or
/// scrolls.
/// </summary>
public class AutoScroller : MonoBehaviour, IBeginDragHandler, IDragHandler, IScrollHandler
{
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private float time = 10;
    [SerializeField] private bool pingPong = true;

    private bool isTweening;
    private int tweenID = -1;

    private void Start()
    {
        StartTweening();
    }

    /// <summary>
    /// The stop must come first, because StartTweening returns early while a tween is still
    /// running.
    /// </summary>
    public void Restart()
    {
        StopTweening();
        scrollbar.value = 1;
        StartTweening();
    }

    /// <summary>
    /// The isTweening guard keeps at most one scroll tween running.
    /// </summary>
    private void StartTweening()
    {
        if (isTweening) return;
        isTweening = true;

        if (pingPong)
            tweenID = LeanTween.value(1, 0, time).setOnUpdate((float val) =>
            {
                scrollbar.value = val;
            }).setLoopPingPong()/*{Set loop type to PingPong}*/.id;
        else
            tweenID = LeanTween.value(1, 0, time).setOnUpdate((float val) =>
            {
                scrollbar.value = val;
            }).id;
    }

    private void OnDestroy()
    {
        StopTweening();
    }

    public void OnBeginDrag(PointerEventData eventData) // AUTO MATICALLY TRIGGERED FROM UNITY EVENTS WHEN YOU DRAG.
    {
        StopTweening();
    }

    public void OnDrag(PointerEventData eventData)// AUTO MATICALLY TRIGGERED FROM UNITY EVENTS WHEN YOU DRAG.
    {
        StopTweening();
    }

    public void OnScroll(PointerEventData eventData)// AUTO MATICALLY TRIGGERED FROM UNITY EVENTS WHEN YOU SCROLL.
    {
        StopTweening();
    }

    /// <summary>
    /// tweenID is valid only while isTweening, so the guard keeps a stale ID from being cancelled.
    /// </summary>
    public void StopTweening()
    {
        if (!isTweening) return;
        Debug.Log("STOP");
        LeanTween.cancel(tweenID);

        isTweening = false;
    }
}
