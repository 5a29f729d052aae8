/*
 * Adds a MouseOver to its object. While the pointer is over it, a given cursor shows and the
 * global mouse mode is page turn left or right, chosen by isLeftHandSide. Exit, or disabling while
 * hovered, restores the system cursor and Normal mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OverPageHandler : MonoBehaviour
{
    public Texture2D cursor;
    public bool isLeftHandSide;
    /// <summary>
    /// Same hotspot as the button cursor, so all custom cursors share one click point.
    /// </summary>
    Vector2 hotSpot = new Vector2(9, 6);
    CursorMode cursorMode = CursorMode.Auto;
    MouseOver mouseOver;

    void Awake()
    {
        mouseOver = gameObject.AddComponent<MouseOver>();
        mouseOver.onPointerEnterDelegate = OnEnter;
        mouseOver.onPointerExitDelegate = OnExit;
    }

    public void OnEnter(GameObject obj)
    {
        Cursor.SetCursor(cursor, hotSpot, cursorMode);
        
        if(isLeftHandSide)
        {
            GlobalReferences.mouseMode = MouseMode.PageTurnLeft;
        } else
        {
            GlobalReferences.mouseMode = MouseMode.PageTurnRight;
        }
    }

    public void OnExit(GameObject obj)
    {
        Cursor.SetCursor(null, hotSpot, cursorMode);
        GlobalReferences.mouseMode = MouseMode.Normal;
    }

    void OnDisable()
    {
        // Only resets when this object was the one hovered, so other hover states are left alone.
        if(mouseOver != null && mouseOver.mouseIsOver)
        {
            Cursor.SetCursor(null, hotSpot, cursorMode);
            GlobalReferences.mouseMode = MouseMode.Normal;
        }
    }
}
