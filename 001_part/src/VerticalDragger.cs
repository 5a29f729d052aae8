/*
 * Drags its object along the vertical axis only. Pointer-down records the offset between the
 * object and the input; each drag step moves the object to the input plus that offset, clamps
 * local y to the extents and restores the x taken at drag start. Listeners to onEndDrag hear when
 * dragging stops.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VerticalDragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    [SerializeField] private float bottomExtent;
    [SerializeField] private float topExtent;
    public delegate void OnEndDragEvent();

    public event OnEndDragEvent onEndDrag;
    
    private Vector2 positionOffset;
    private float xPos;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        // Keeping this offset stops the object's pivot from jumping under the pointer when the
        // drag begins.
        positionOffset = (Vector2)transform.position - Utilities.InputPos(0);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        xPos = transform.localPosition.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Utilities.InputPos(0) + positionOffset;
        Vector3 pos = transform.localPosition;
        if (pos.y < bottomExtent) pos.y = bottomExtent;
        if (pos.y > topExtent) pos.y = topExtent;
        // Putting back the x from drag start keeps movement purely vertical, whatever the
        // pointer's horizontal motion.
        pos.x = xPos;
        transform.localPosition = pos;
    }
    
    public void OnEndDrag(PointerEventData eventData)
    {
        onEndDrag?.Invoke();
    }
}
