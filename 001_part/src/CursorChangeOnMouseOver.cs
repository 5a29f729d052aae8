/*
 * While the pointer is over this UI object, sets the configured cursor and, if a tooltip is
 * assigned, raises the tooltip request. On exit it restores the cursor and ends the tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CursorChangeOnMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private CursorType cursorType;
    [SerializeField] private TooltipData tooltip;

    private bool mouseIsOver;

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseIsOver = true;

        CursorManager.SetMouseOverCursor(cursorType);

        if(tooltip != null)
        {
            TooltipHandler.onTooltipRequested?.Invoke(tooltip);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ExitMouse();
    }

    /// <summary>
    /// Runs the exit path when the object is disabled while hovered, so the cursor and tooltip are
    /// reset even when the object vanishes under the pointer. The flag keeps the exit from running
    /// twice.
    /// </summary>
    private void OnDisable()
    {
        if(mouseIsOver)
        {
            ExitMouse();
        }
    }

    private void ExitMouse()
    {
        mouseIsOver = false;

        CursorManager.ExitMouseOverCursor();

        if (tooltip != null)
        {
            TooltipHandler.onTooltipDone?.Invoke(tooltip);
        }
    }
}
