using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows an animated tooltip while the left button is held on this object. It hides the tooltip on
/// release, when the drag ends, or after more than 2 seconds of dragging. hiddenTooltip makes
/// hiding happen once per press.
/// </summary>
public class DraggableTooltip : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler {

    [SerializeField] SimpleAnimation tooltipAnim;
    bool hiddenTooltip = false;
    float draggingTime = 0;

    void Start () {
        tooltipAnim.gameObject.SetActive (false);
    }

    public void OnPointerDown (PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            hiddenTooltip = false;
            tooltipAnim.gameObject.SetActive (true);
            tooltipAnim.AnimateIn ();
        }
    }

    public void OnBeginDrag (PointerEventData eventData) {
        draggingTime = 0;
    }

    public void OnDrag (PointerEventData eventData) {
        if (hiddenTooltip == false) {
            // Time only accumulates on frames where OnDrag fires, so it counts drag frames rather
            // than wall-clock time.
            draggingTime += Time.deltaTime;
            if (draggingTime > 2) {
                HideTooltip ();
            }
        }

    }

    public void OnEndDrag (PointerEventData eventData) {
        HideTooltip ();
    }

    public void OnPointerUp (PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            HideTooltip ();
        }
    }

    private void HideTooltip () {
        // Guard against starting the out animation twice when several hide paths fire for one
        // press.
        if (!hiddenTooltip) {
            hiddenTooltip = true;
            tooltipAnim.AnimateOut (() => { tooltipAnim.gameObject.SetActive (false); });
        }
    }
}
