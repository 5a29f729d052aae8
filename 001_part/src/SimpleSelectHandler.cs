/*
 * Under the mouse control scheme, hovering makes this object the event system's selected object.
 * Clearing the selection first means the previously selected object is deselected before this one
 * is selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SimpleSelectHandler : MonoBehaviour, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(EventSystem.current.currentSelectedGameObject != gameObject && InputManager.currentControlScheme == ControlScheme.mouseScheme)
        {
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }
}
