/*
 * Animates the lens symbol parts from a radial button's value. Only the first half of the range
 * has an effect: from t = 0 to 0.5, the circles rotate up to 90° and the triangle segment and
 * notches slide outward, then they hold. On release the button snaps to 0, 0.5 or 1, and the knob
 * buttons are shown only when it returns to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LensSymbolAnimation : MonoBehaviour
{
    [SerializeField] private DraggableButtonRadial radialButton;
    [SerializeField] private GameObject[] knobButtons;

    [SerializeField] private Transform notchLeft;
    [SerializeField] private Transform notchBottom;
    [SerializeField] private Transform notchRight;

    [SerializeField] private Transform largeCircle;
    [SerializeField] private Transform mediumCircle;
    [SerializeField] private Transform smallCircle;

    [SerializeField] private Transform triangleSegment;
    [SerializeField] private Transform triangle;
    [SerializeField] private Transform square;

    private void OnEnable()
    {
        radialButton.onValueChange += OnDraggedButton;
        radialButton.onStopDragging += OnStoppedDraggingButton;
    }

    private void OnDisable()
    {
        radialButton.onValueChange -= OnDraggedButton;
        radialButton.onStopDragging -= OnStoppedDraggingButton;
    }

    /// <summary>
    /// The knobs start hidden.
    /// </summary>
    private void Start()
    {
        Utilities.SetObjectsActive(knobButtons, false);
    }

    private void OnDraggedButton(float t)
    {
        // f runs from 0 to 1 over t from 0 to 0.5. For example, t = 0.25 gives f = 0.5, which puts
        // the circles at 45° and the triangle segment at y = -460 - 550 = -1010.
        float f = 2f * Mathf.Min(0.5f, t);

        Vector3 angle = largeCircle.localEulerAngles;
        angle.z = f * 90f;
        largeCircle.localEulerAngles = angle;

        angle = mediumCircle.localEulerAngles;
        angle.z = f * 90f;
        mediumCircle.localEulerAngles = angle;

        angle = smallCircle.localEulerAngles;
        angle.z = f * 90f;
        smallCircle.localEulerAngles = angle;

        Vector3 pos = triangleSegment.localPosition;
        // At f = 0 each part sits at its rest offset. At f = 1 the triangle segment reaches y =
        // -1560 and each notch has moved 200 units outward.
        pos.y = -460f - f*1100f;
        triangleSegment.localPosition = pos;

        pos = notchLeft.localPosition;
        pos.x = -390f - f * 200f;
        notchLeft.localPosition = pos;

        pos = notchBottom.localPosition;
        pos.y = -270f - f * 200f;
        notchBottom.localPosition = pos;

        pos = notchRight.localPosition;
        pos.x = 420f + f * 200f;
        notchRight.localPosition = pos;
    }

    private void OnStoppedDraggingButton(float t)
    {
        // The knobs are hidden first, so they end up visible only in the closed position.
        Utilities.SetObjectsActive(knobButtons, false);

        // The thresholds 0.25 and 0.75 are the midpoints between the snap values 0, 0.5 and 1.
        if(t < 0.25f)
        {
            radialButton.TweenTo(0f);
            Utilities.SetObjectsActive(knobButtons, true);
        }
        else if (t < 0.75f)
        {
            radialButton.TweenTo(0.5f);
        }
        else
        {
            radialButton.TweenTo(1f);
        }
    }
}
