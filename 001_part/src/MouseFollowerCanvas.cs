/*
 * Keeps this UI element under the pointer by converting its screen position into the parent
 * rectangle's local space each late update.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseFollowerCanvas : MonoBehaviour
{
    void LateUpdate()
    {
        transform.localPosition = InputPos();
    }

    Vector2 InputPos()
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), Mouse.current.position.ReadValue(), null, out Vector2 localMousePos);
        return localMousePos;
    }
}
