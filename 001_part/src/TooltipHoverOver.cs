/*
 * Shows a tooltip group while the pointer is over this object, unless the current mode or camera
 * mode is in its disabled lists. Mode changes, camera moves and the end of a drag re-evaluate the
 * tooltip while the cursor stays over it. Each evaluation hides any shown tooltip, rebuilds the
 * optional Use and Return entries for gamepad input and publishes a show message; Exit publishes a
 * hide message.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class TooltipHoverOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private TooltipGroup tooltipGroup;
    [SerializeField] private List<Mode> disabledDuringModes;
    [SerializeField] private List<CameraMode> disabledDuringCameraModes;

    [SerializeField] private Item item;

    [SerializeField] private ShowTooltipEvent tooltip_Use;
    [SerializeField] private ShowTooltipEvent tooltip_Return;

    bool tooltipIsActive;
    bool cursorIsOver;

    private void OnEnable()
    {
        ModeTracker.onModeChanged += OnModeChanged;
        CameraMover.onMovedCamera += OnMovedCamera;

        // If no item is assigned, it is looked up in the parents; the drag subscription needs one.
        if (item == null)
            item = GetComponentInParent<Item>();
        if (item != null)
            item.itemDragger.onStoppedDragging += OnStoppedDragging;
    }

    private void OnDisable()
    {
        ModeTracker.onModeChanged -= OnModeChanged;
        CameraMover.onMovedCamera -= OnMovedCamera;

        if (item != null)
            item.itemDragger.onStoppedDragging -= OnStoppedDragging;

        // Clearing the cursor flag stops later mode or camera events from reopening the tooltip.
        cursorIsOver = false;
        Exit();
    }

    void OnModeChanged(Mode newMode)
    {
        if (disabledDuringModes.Contains(newMode))
        {
            Exit();
        }
        else
        {
            if (cursorIsOver)
                CheckAndApplyUpdates();
        }
    }
    void OnMovedCamera(CameraPosition cameraPos)
    {
        if (disabledDuringCameraModes.Contains(cameraPos.cameraMode))
        {
            Exit();
        }
        else
        {
            if (cursorIsOver)
                CheckAndApplyUpdates();
        }
    }
    void OnStoppedDragging()
    {
        if (cursorIsOver)
            CheckAndApplyUpdates();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        cursorIsOver = true;
        CheckAndApplyUpdates();
    }


    void CheckAndApplyUpdates()
    {
        // The old tooltip is hidden first so that the new show message replaces it.
        if (tooltipIsActive)
            Exit();

        if (!disabledDuringModes.Contains(ModeTracker.currentMode) &&
            !disabledDuringCameraModes.Contains(CameraMover.currentCameraMode))
        {
            // Both optional entries are removed before being added back, so the list never holds
            // duplicates across calls and drops them when their conditions fail or the mouse
            // scheme is in use.
            if (tooltip_Use != null && tooltipGroup.tooltips.Contains(tooltip_Use))
                tooltipGroup.tooltips.Remove(tooltip_Use);
            if (tooltip_Return != null && tooltipGroup.tooltips.Contains(tooltip_Return))
                tooltipGroup.tooltips.Remove(tooltip_Return);

            if (item != null && InputManager.currentControlScheme == ControlScheme.gamepadScheme)
            {
                // Use is offered only when an automatic slot is free for the item.
                if (tooltip_Use != null && ItemAutoSlotAdder.Instance.SlotAvailable(item))
                    tooltipGroup.tooltips.Add(tooltip_Use);
                if (tooltip_Return != null && item.returnablePrevLocation != null)
                {
                    // Return is offered when the item has a previous location and is not already
                    // back there at the same position, and only if it is not currently on a Shelf
                    // or in a Drawer.
                    if (!(item.currentLocation == item.returnablePrevLocation && item.transform.localPosition == item.returnablePrevPos))
                    {
                        if (!(item.currentLocation is Shelf) && !(item.currentLocation is Drawer))
                            tooltipGroup.tooltips.Add(tooltip_Return);
                    }
                }
            }
            tooltipIsActive = true;
            // The last argument is false for showing; Exit sends the same message with true.
            EventBus.Publish<TooltipMessage>(new TooltipMessage(tooltipGroup, transform, false));
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        cursorIsOver = false;
        Exit();
    }

    void Exit()
    {
        tooltipIsActive = false;
        EventBus.Publish<TooltipMessage>(new TooltipMessage(tooltipGroup, transform, true));
    }

    /// <summary>
    /// Publishes a hide message so that no tooltip outlives the object.
    /// </summary>
    private void OnDestroy()
    {
        cursorIsOver = false;
        Exit();
    }
}
