/*
 * Each frame, while inspecting is enabled, casts from the pointer to find an inspection area on an
 * item currently being inspected, picks the text for the active inspect type, and shows it in the
 * info box. The matching entry from InspectionArea is used when there is one, else the default
 * text when the area allows it. The box is hidden when the pointer leaves all areas or no text
 * results. As a UI area, being deactivated blocks raycasts and turns inspecting off, which also
 * disables the type buttons.
 */
using Febucci.UI;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.UI;

public class Inspect : MonoBehaviour, IUIArea
{
    [SerializeField]
    DaysData allVisits;

    [SerializeField]
    CanvasGroup canvasGroup;

    [SerializeField]
    InspectInfoBox inspectInfoBox;

    [SerializeField]
    InspectModeTracker inspectModeTracker;

    [SerializeField]
    LocalizedString defaultInspectText;

    InspectionArea currentlyOverInspectionArea;

    bool canInspect;
    string prevInspectionString;
    InspectTypeData prevInspectType;

    private void OnEnable()
    {
        // Registering on enable lets ActiveUIManager call the activate and deactivate hooks below.
        ActiveUIManager.ActivateUIArea(this);
    }

    public void OnActivateUIArea()
    {
        if (canvasGroup != null)
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
    }

    public void OnDeactivateUIArea()
    {
        CursorManager.ResetStandardCursor();

        if (canvasGroup != null)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }

        DisableInspecting();
    }

    public void EnableInspecting()
    {
        canInspect = true;
        // Clearing the last string makes the next hovered area replay its sound.
        prevInspectionString = "";

        inspectModeTracker.EnableButtons();
    }

    public void DisableInspecting()
    {
        canInspect = false;

        inspectModeTracker.DisableButtons();
    }

    private void Update()
    {
        InspectionArea hoveredOverInspectionArea = GetHoveredOverInspectionArea();

        if (hoveredOverInspectionArea != null && canInspect)
        {
            // The inspect type is read from the tracker's static field, so it reflects the most
            // recent selection.
            InspectionData inspectionData = hoveredOverInspectionArea.GetInspectionData(allVisits, InspectModeTracker.currentInspectType);

            string inspectText = null;

            if (inspectionData != null)
            {
                inspectText = LocalizationHandler.GetLocalizedString(inspectionData.inspectText);

                // Comparing with the last text keeps a sound from repeating every frame while
                // hovering the same text.
                if(inspectionData.sfx!=null && inspectText != prevInspectionString)
                    SoundManager.PlaySingle(inspectionData.sfx, 1f);
            }
            else if (hoveredOverInspectionArea.allowDefault)
            {
                inspectText = LocalizationHandler.GetLocalizedString(defaultInspectText);
            }          

            // The box updates when moving onto a different area or when the text or inspect type
            // changes; staying on the same one keeps it open.
            if (!string.IsNullOrWhiteSpace(inspectText))
            {
                if (currentlyOverInspectionArea != hoveredOverInspectionArea || inspectText != prevInspectionString || InspectModeTracker.currentInspectType != prevInspectType)
                {
                    currentlyOverInspectionArea = hoveredOverInspectionArea;
                    inspectInfoBox.OnHoverOverInspectArea(inspectText, InspectModeTracker.currentInspectType);
                    prevInspectionString = inspectText;
                    prevInspectType = InspectModeTracker.currentInspectType;
                }

                // Returns early so the close logic below does not hide the open box.
                return;
            }
        }
        else
        {
            // Reset so that returning to an area plays its sound again.
            prevInspectionString = "";
        }

        if (currentlyOverInspectionArea != null)
        {
            currentlyOverInspectionArea = null;
            inspectInfoBox.OnExitInspectArea();
        }
    }

    private InspectionArea GetHoveredOverInspectionArea()
    {
        // Casts a 2D ray at the pointer's world position; only the first collider hit is
        // considered.
        RaycastHit2D raycastHit = Physics2D.Raycast(Utilities.InputPos(0), Vector3.forward);

        if (raycastHit.collider != null)
        {
            ItemInspector item = raycastHit.collider.gameObject.GetComponentInParent<ItemInspector>();

            // Hits on items not under inspection are ignored; the area may sit on the collider or
            // any ancestor, and null results if none exists.
            if (item != null && item.beingInspected)
            {
                InspectionArea inspectionArea = raycastHit.collider.gameObject.GetComponentInParent<InspectionArea>();
                return inspectionArea;
            }
        }

        return null;
    }
}
