/*
 * Turns left-button pointer events on this object into two callbacks: onMouseDown on press, and
 * onClicked on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemClickDetector : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public delegate void OnMouseDown();
    public OnMouseDown onMouseDown;
    public delegate void OnClicked();
    public OnClicked onClicked;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        { 
            onMouseDown?.Invoke();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release that ends a drag is not reported as a click.
        if (eventData.dragging == false && eventData.button == PointerEventData.InputButton.Left) 
        {
            Debug.Log("Clicked " + this.name);
            onClicked?.Invoke();
        }
    }
}
