/*
 * Runs the assigned UnityEvent whenever the EventSystem sends a cancel event to this selected
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectableCancelHandler : MonoBehaviour, ICancelHandler
{

    public GameObject toSelectOnCancel;
    public UnityEngine.Events.UnityEvent onCancelEvent;

    public void OnCancel(BaseEventData eventData)
    {
        if (onCancelEvent != null)
		{
            onCancelEvent.Invoke();
        }
    }
}
