/*
 * Tracks which inspect type is selected, in a static field that outlives this component, and moves
 * a highlight and cursor to match. Selection comes from clicking type buttons, from the shoulder
 * actions stepping through the buttons, or from four direct select actions. All of these go
 * through OnClickedButton, which ignores input unless Inspect has enabled the buttons. Enabling
 * subscribes to button and input events and restores the previous selection, or the first button's
 * type, without firing the tooltip or trigger.
 */
using Febucci.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class InspectModeTracker : MonoBehaviour
{
    public static InspectTypeData currentInspectType;

    [SerializeField]
    InspectTypeButton[] typeButtons;
    private Dictionary<InspectTypeData, InspectTypeButton> inspectButtons;

    [SerializeField]
    GameObject selectedHighlight;
    [SerializeField]
    SimpleAnimation highlightAnim;
    [SerializeField]
    GameObject arrow;

    [SerializeField]
    NamedTrigger trigger_HasInspected;
    [SerializeField]
    ShowTooltipEvent tooltipEvent_InspectHelp;

    int currentIndex;

    bool buttonsEnabled;

    private void Awake()
    {
        // Maps each inspect type to its button so the highlight can be parented to it; two buttons
        // with the same type make Dictionary.Add throw.
        inspectButtons = new Dictionary<InspectTypeData, InspectTypeButton>();

        for(int i=0; i<typeButtons.Length; i++)
        {
            inspectButtons.Add(typeButtons[i].InspectType, typeButtons[i]);
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < typeButtons.Length; i++)
        {
            typeButtons[i].onClick += OnClickedButton;
        }

        // Restoring through SelectInspectType skips the enabled check, tooltip and trigger that a
        // click runs.
        SelectInspectType(currentInspectType == null ? typeButtons[0].InspectType : currentInspectType);

        InputManager.controls.Gameplay.LeftShoulder.performed += LeftShoulderInput;
        InputManager.controls.Gameplay.RightShoulder.performed += RightShoulderInput;

        InputManager.controls.Gameplay.Select1.performed += Select1;
        InputManager.controls.Gameplay.Select2.performed += Select2;
        InputManager.controls.Gameplay.Select3.performed += Select3;
        InputManager.controls.Gameplay.Select4.performed += Select4;
    }

    private void OnDisable()
    {
        for (int i = 0; i < typeButtons.Length; i++)
        {
            typeButtons[i].onClick -= OnClickedButton;
        }

        CursorManager.ResetStandardCursor();

        InputManager.controls.Gameplay.LeftShoulder.performed -= LeftShoulderInput;
        InputManager.controls.Gameplay.RightShoulder.performed -= RightShoulderInput;

        InputManager.controls.Gameplay.Select1.performed -= Select1;
        InputManager.controls.Gameplay.Select2.performed -= Select2;
        InputManager.controls.Gameplay.Select3.performed -= Select3;
        InputManager.controls.Gameplay.Select4.performed -= Select4;
    }

    public void EnableButtons()
    {
        buttonsEnabled = true;
    }

    public void DisableButtons()
    {
        buttonsEnabled = false;
    }

    private void LeftShoulderInput(InputAction.CallbackContext context)
    {
        ScrollLeft();
    }

    private void RightShoulderInput(InputAction.CallbackContext context)
    {
        ScrollRight();
    }

    private void Select1(InputAction.CallbackContext context)
    {
        // The four select actions index buttons 0 to 3 directly, so typeButtons needs at least
        // four entries.
        OnClickedButton(typeButtons[0].InspectType);
    }

    private void Select2(InputAction.CallbackContext context)
    {
        OnClickedButton(typeButtons[1].InspectType);
    }

    private void Select3(InputAction.CallbackContext context)
    {
        OnClickedButton(typeButtons[2].InspectType);
    }

    private void Select4(InputAction.CallbackContext context)
    {
        OnClickedButton(typeButtons[3].InspectType);
    }

    private void ScrollLeft()
    {
        if (!buttonsEnabled) return;

        // Scrolling stops at either end instead of wrapping: at index 0 left does nothing.
        if(currentIndex > 0)
        {
            currentIndex--;
            OnClickedButton(typeButtons[currentIndex].InspectType);
        }
    }

    private void ScrollRight()
    {
        if (!buttonsEnabled) return;

        if (currentIndex < typeButtons.Length-1)
        {
            currentIndex++;
            OnClickedButton(typeButtons[currentIndex].InspectType);
        }
    }

    private void OnClickedButton(InspectTypeData inspectType)
    {
        if (!buttonsEnabled) return;

        SelectInspectType(inspectType);

        // The help tooltip is narrated only when TriggersSet reports its required triggers as set
        // in the current save.
        if (PlayerData.currentSave.TriggersSet(tooltipEvent_InspectHelp.requiredTriggers))
            NarrationHandler.AddNarration(tooltipEvent_InspectHelp.GetTooltip(), true);

        trigger_HasInspected.Set();
    }

    private void SelectInspectType(InspectTypeData inspectType)
    {
        currentInspectType = inspectType;

        // Keeps currentIndex in step with the chosen type so shoulder scrolling continues from it;
        // an unknown type leaves the index unchanged, and the dictionary lookup below then throws.
        for(int i=0; i<typeButtons.Length; i++)
        {
            if(typeButtons[i].InspectType == inspectType)
            {
                currentIndex = i;
                break;
            }
        }

        selectedHighlight.transform.SetParent(inspectButtons[inspectType].transform);
        selectedHighlight.transform.localPosition = Vector3.zero;
        selectedHighlight.transform.localScale = Vector3.one;
        selectedHighlight.transform.localRotation = Quaternion.identity;
        // First sibling makes the highlight draw behind the button's other children.
        selectedHighlight.transform.SetAsFirstSibling();

        highlightAnim.AnimateIn();
        
        // Points the arrow at this object's origin, with a 180 degree offset passed to LookAt2D.
        arrow.transform.LookAt2D(transform.TransformPoint(Vector2.zero), 180f);
        CursorManager.UpdateStandardCursor(inspectType.cursor);
    }

    
}
