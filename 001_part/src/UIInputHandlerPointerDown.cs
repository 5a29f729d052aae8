/*
 * Forwards a pointer press to one of three inspector UnityEvents by button: left, right or middle.
 * Any other button does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIInputHandlerPointerDown : MonoBehaviour, IPointerDownHandler
{ 
    public UnityEngine.Events.UnityEvent OnLeftClickDown;
    public UnityEngine.Events.UnityEvent OnRightClickDown;
    public UnityEngine.Events.UnityEvent OnMiddleClickDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            // Invoked without a null check, so each event field must not be null.
            OnLeftClickDown.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightClickDown.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Middle)
        {
            OnMiddleClickDown.Invoke();
        }
    }
}
