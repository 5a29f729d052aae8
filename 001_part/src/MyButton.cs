/*
 * Adds a MouseOver to its object and uses its callbacks to give button feedback. That feedback is
 * an optional sound on enter and on pointer up, plus a button cursor and a global mouse mode while
 * hovered. Exit, or disabling while hovered, restores the system cursor and Normal mode.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MyButton : MonoBehaviour, ISelectHandler, ISubmitHandler
{
    public bool playClickSFX = true;
    public bool playEnterSFX = true;
    /// <summary>
    /// Pixel of the cursor image that acts as the click point, shared by set and reset calls.
    /// </summary>
    Vector2 hotSpot = new Vector2(9, 6);
    CursorMode cursorMode = CursorMode.Auto;
    MouseOver mouseOver;

    void Awake()
    {
        // Added in Awake, so each MyButton owns a fresh MouseOver whose delegates it overwrites.
        mouseOver = gameObject.AddComponent<MouseOver>();
        mouseOver.onPointerEnterDelegate = OnEnter;
        mouseOver.onPointerExitDelegate = OnExit;
        // Click feedback is tied to pointer up, not pointer down.
        mouseOver.onPointerUpDelegate = OnClick;
    }

    public void OnEnter(GameObject obj)
    {
        if(playEnterSFX) SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.buttonOver, 0.4f);
        Cursor.SetCursor(GlobalReferences.Instance.buttonCursor, hotSpot, cursorMode);
        GlobalReferences.mouseMode = MouseMode.Button;
    }

    public void OnExit(GameObject obj)
    {
        // Passing null restores the system default cursor.
        Cursor.SetCursor(null, hotSpot, cursorMode);
        GlobalReferences.mouseMode = MouseMode.Normal;
    }

    public void OnClick(GameObject obj)
    {
        if(playClickSFX) SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.buttonClick, 0.5f);
    }

    public void OnSelect(BaseEventData eventData)
    {
        
    }

    public void OnSubmit(BaseEventData eventData)
    {
        
    }

    void OnDisable()
    {
        // Undoes the hover cursor and mode if the object is disabled while the pointer is still
        // over it.
        if(mouseOver != null && mouseOver.mouseIsOver)
        {
            Cursor.SetCursor(null, hotSpot, cursorMode);
            GlobalReferences.mouseMode = MouseMode.Normal;
        }
    }
}
