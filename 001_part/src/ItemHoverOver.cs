/*
 * Tracks whether the pointer is over an item, nudges pendulum children when the pointer enters,
 * and raises hover callbacks. While hovered, each frame it brings the closest item under the mouse
 * to the front. It skips this when either item has no location or sits on a FlatSurface, which
 * orders items itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemHoverOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Item item;
    
    public delegate void OnMouseOver();
    public OnMouseOver onMouseOver;
    public delegate void OnMouseExit();
    public OnMouseExit onMouseExit;

    public bool mouseIsOver { get; private set; }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseIsOver = true;

        PendulumMotion[] pendulums = GetComponentsInChildren<PendulumMotion>();
        foreach (PendulumMotion pendulum in pendulums) 
        {
            pendulum.NudgeWithMouse();
        }

        onMouseOver?.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouseIsOver = false;
        onMouseExit?.Invoke();
    }

    private void Update() 
    { 
        if (mouseIsOver && LocationRequiresDepthSorting(item.currentLocation)) 
        {
            // The closest object under the mouse may be a different item from this one, such as
            // one stacked on top; that item is the one raised.
            Item topItem = Utilities.GetClosestObjectUnderMouse<ItemHoverOver>()?.item;
            if (topItem != null && LocationRequiresDepthSorting(topItem.currentLocation)) 
            {
                topItem.BringToFront();
            }
        }
    }

    private bool LocationRequiresDepthSorting(ItemLocation location) 
    {
        if (location == null)
            return false;

        //if location handles item orientation itself, dont change it from here
        if (location is FlatSurface) 
            return false;

        return true;
    }
}
