/*
 * Turns UI pointer events on its object into optional callbacks that pass the object itself. It
 * tracks whether the pointer is over the object. Each event is then re-sent up the hierarchy,
 * starting at the parent, so handlers above still receive it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// These are plain delegate fields, so assigning with = replaces any earlier handler, and null
    /// means no callback.
    /// </summary>
    public OnPointerEnterDelegate onPointerEnterDelegate;
    public OnPointerExitDelegate onPointerExitDelegate;
    public OnPointerDownDelegate onPointerDownDelegate;
    public OnPointerUpDelegate onPointerUpDelegate;
    public delegate void OnPointerEnterDelegate(GameObject myObject);
    public delegate void OnPointerExitDelegate(GameObject myObject);
    public delegate void OnPointerDownDelegate(GameObject myObject);
    public delegate void OnPointerUpDelegate(GameObject myObject);

    /// <summary>
    /// Set true on enter and false on exit; components that change the cursor read it to decide
    /// whether to undo hover effects when disabled.
    /// </summary>
    public bool mouseIsOver { get; private set; }

    public void OnPointerEnter(PointerEventData evd)
    {
        if(onPointerEnterDelegate != null)
            onPointerEnterDelegate(gameObject);

        mouseIsOver = true;

        // Forwarding starts at the parent because ExecuteHierarchy from this object would reach
        // this handler again. The object must therefore have a parent.
        ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, evd, ExecuteEvents.pointerEnterHandler);
    }

    public void OnPointerExit(PointerEventData evd)
    {
        if(onPointerExitDelegate != null)
            onPointerExitDelegate(gameObject);

        mouseIsOver = false;

        ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, evd, ExecuteEvents.pointerExitHandler);
    }

    public void OnPointerDown(PointerEventData evd)
    {
        if(onPointerDownDelegate != null)
            onPointerDownDelegate(gameObject);

        ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, evd, ExecuteEvents.pointerDownHandler);
    }

    public void OnPointerUp(PointerEventData evd)
    {
        if(onPointerUpDelegate != null)
            onPointerUpDelegate(gameObject);

        ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, evd, ExecuteEvents.pointerUpHandler);
    }
}
