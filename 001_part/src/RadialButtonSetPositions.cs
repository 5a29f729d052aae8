/*
 * On release, snaps a radial button to the nearer of the two configured positions around its
 * value. The scan assumes positions are in ascending order.
 */
using UnityEngine;

public class RadialButtonSetPositions : MonoBehaviour
{
    [SerializeField] private DraggableButtonRadial radialButton;
    [SerializeField] private float[] positions;
    [SerializeField] private bool snapping = true;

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

    }

    private void OnStoppedDraggingButton(float t)
    {
        // The first upper bound above t picks the pair. For example, with positions {0, 0.4, 1}
        // and t = 0.3, the midpoint is 0.2, so the button tweens to 0.4. A value at or beyond the
        // last position tweens nowhere.
        for (int i = 0; i < positions.Length - 1; i++)
        {
            if(t < positions[i + 1])
            {
                float mid = (positions[i + 1] + positions[i]) * 0.5f;

                if(t < mid)
                {
                    radialButton.TweenTo(positions[i]);
                }
                else
                {
                    radialButton.TweenTo(positions[i+1]);
                }

                break;
            }
        }

        
    }
}
