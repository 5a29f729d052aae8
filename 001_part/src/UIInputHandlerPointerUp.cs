/*
 * Forwards a pointer release to one of three inspector UnityEvents by button: left, right or
 * middle. Any other button is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIInputHandlerPointerUp : MonoBehaviour, IPointerUpHandler
{
    public UnityEngine.Events.UnityEvent OnLeftClickUp;
    public UnityEngine.Events.UnityEvent OnRightClickUp;
    public UnityEngine.Events.UnityEvent OnMiddleClickUp;

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Invoked without a null check, so each event field must not be null.
            OnLeftClickUp.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightClickUp.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Middle)
        {
            OnMiddleClickUp.Invoke();
        }
    }
}
