/*
 * Drives hover and click feedback for a UI element from pointer events. Entering shows the hover
 * cursor, activates objects, runs hover animations and plays hover sounds; leaving releases the
 * cursor and hides objects. Clicks are handled on pointer down while hover cursor changes are
 * enabled, and on drag start once they are disabled. mouseIsOver records that this handler applied
 * the hover cursor, so it is released once, even when the object is disabled under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using NaughtyAttributes;

public class MouseInteractionHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IBeginDragHandler
{
    [SerializeField] private bool updateCursor = true;
    [ShowIf("updateCursor"), SerializeField] private CursorType cursorOverride = CursorType.ButtonHand;
    [SerializeField] private SimpleAnimation[] onMouseClickAnimations;
    [SerializeField] private SimpleAnimation[] onMouseOverAnimations;
    [SerializeField] private SimpleAnimation[] onMouseExitAnimations;
    [SerializeField] private GameObject[] objectsToActivateOnMouseOver;
    [SerializeField] private GameObject[] objectsToDeactivateOnMouseOut;
    [SerializeField] private bool playButtonSFX;
    [SerializeField] private bool useSoftButtonSFX;
    [SerializeField] private AudioClip specialHoverSFX;
    [SerializeField] private AudioClip specialHoverExitSFX;
    [SerializeField] private float specialHoverSFXVolume = 1f;
    [SerializeField] private bool specialHoverSFXOverridesDefault;
    private bool mouseIsOver;
    private bool hoverOverCursorEnabled = true;
    private bool hasFocus = true;

    private void Awake()
    {
        // Hides the mouse-out objects at startup, matching the state OnPointerExit leaves them in.
        Utilities.SetObjectsActive(objectsToDeactivateOnMouseOut, false);
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        this.hasFocus = hasFocus;
    }

    /// <summary>
    /// Turning this off stops cursor changes and also moves click handling from OnPointerDown to
    /// OnBeginDrag.
    /// </summary>
    public void DisableHoverOverCursorChanges()
    {
        hoverOverCursorEnabled = false;
    }

    public void EnableHoverOverCursorChanges()
    {
        hoverOverCursorEnabled = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ShowCursor();
        
        Utilities.SetObjectsActive(objectsToActivateOnMouseOver, true);
        SimpleAnimation.AnimateGroupIn(onMouseOverAnimations);
        
        // Every sound in this class is skipped while the application window lacks focus, as
        // tracked by OnApplicationFocus.
        if (playButtonSFX && hasFocus)
        {
            if (specialHoverSFX != null)
            {
                SoundManager.PlaySingle(specialHoverSFX, specialHoverSFXVolume);
            }
            // The special clip plays alongside the default unless specialHoverSFXOverridesDefault
            // is set: a clip with the flag false gives two sounds, with it true only the special
            // one, and no clip gives only the default.
            if ((specialHoverSFX == null) || (!specialHoverSFXOverridesDefault))
            {
                if (useSoftButtonSFX)
                {
                    SoundManager.PlaySingle(SoundManager.Instance.sfx.softButtonOver);
                }
                else
                {
                    SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.buttonOver, 0.35f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Public so another handler's ExitMouse can hand the cursor back here; mouseIsOver is set even
    /// when the cursor itself is not changed.
    /// </summary>
    public void ShowCursor()
    {
        mouseIsOver = true;
        if ((updateCursor) && (hoverOverCursorEnabled))
        {
            CursorManager.SetMouseOverCursor(cursorOverride);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ExitMouse();
        Utilities.SetObjectsActive(objectsToDeactivateOnMouseOut, false);
        SimpleAnimation.AnimateGroupOut(onMouseExitAnimations);
        
        if (specialHoverExitSFX != null && hasFocus)
        {
            SoundManager.PlaySingle(specialHoverExitSFX, specialHoverSFXVolume);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only one of this and OnBeginDrag runs the click feedback for a given state; the click
        // sound below plays either way.
        if (hoverOverCursorEnabled)
        {
            HandleMouseDown(eventData);
        }

        if (playButtonSFX && hasFocus)
        {
            if (useSoftButtonSFX)
            {
                SoundManager.PlaySingle(SoundManager.Instance.sfx.softButtonClick);
            }
            else
            {
                SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonClick);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!hoverOverCursorEnabled)
        {
            HandleMouseDown(eventData);
        }
    }

    private void HandleMouseDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            SimpleAnimation.AnimateGroupIn(onMouseClickAnimations);
            // Calls arriving from OnBeginDrag have hover changes off, so only the pointer-down
            // path can grab.
            if ((updateCursor) && (cursorOverride == CursorType.GrabHand) && (hoverOverCursorEnabled))
            {
                CursorManager.Grab();
            }
        }
    }

    private void OnDisable() // This has to be here to change the cursor back if the object was disabled while the mouse was over it
    {
        if (mouseIsOver)
        {
            ExitMouse();
        }
    }
    
    private void ExitMouse()
    {
        if (mouseIsOver)
        {
            mouseIsOver = false;
            if ((updateCursor) && (hoverOverCursorEnabled))
            {
                CursorManager.ExitMouseOverCursor();
            }
        }

        // Runs even when this handler was not hovered: the topmost handler under the pointer gets
        // its hover cursor back, so overlapping elements keep the right cursor after one exits.
        GameObject topmostObject = Utilities.GetTopmostItemUnderMouse();
        if (topmostObject != null)
        {
            MouseInteractionHandler topMouseInteractionHandler = topmostObject.GetComponent<MouseInteractionHandler>();
            if (topMouseInteractionHandler != null)
            {
                topMouseInteractionHandler.ShowCursor();
            }
        }
    }
}
