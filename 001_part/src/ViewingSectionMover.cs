/*
 * Slides this object horizontally across its parent's width as the radial wheel's value changes;
 * subscription lasts only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

public class ViewingSectionMover : MonoBehaviour
{
    [SerializeField]
    private RectTransform parentRT;

    [SerializeField]
    private DraggableButtonRadial wheel;

    private void OnEnable()
    {
        wheel.onValueChange += OnValueChange;
    }

    private void OnDisable()
    {
        wheel.onValueChange -= OnValueChange;
    }

    private void OnValueChange(float t)
    {
        Vector3 newPos = transform.localPosition;
        // t 0 puts it at the right edge (width / 2) and t 1 at the left edge (-width / 2).
        // Example: width 800 and t 0.25 give 600 - 400 = 200, rounded to whole units.
        newPos.x = Mathf.Round((1f - t) * parentRT.rect.width - parentRT.rect.width * 0.5f);

        transform.localPosition = newPos;
    }
}
