/*
 * Rotates this transform about z in step with a radial button, from -90° at t = 0 to +90° at t =
 * 1. On release the button snaps to 0, 0.5 or 1, which give -90°, 0° and 90°.
 */
using UnityEngine;

public class LensTriangleRotator : MonoBehaviour
{
    [SerializeField] private DraggableButtonRadial radialButton;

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

    private void OnDraggedButton(float t)
    {
        Vector3 angle = transform.localEulerAngles;
        // For example, t = 0.5 gives 0.5 × 180 - 90 = 0°.
        angle.z = t * 180f - 90f;
        transform.localEulerAngles = angle;
    }

    private void OnStoppedDraggingButton(float t)
    {
        if (t < 0.25f)
        {
            radialButton.TweenTo(0f);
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
