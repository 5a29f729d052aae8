/*
 * Switches the inspect overlay between its inspect section and its label editor, and handles the
 * back button. The back button either leaves label editing or asks InspectorContainer to exit
 * inspect mode altogether. SetInspectState activates the target section and makes it the active UI
 * area. It then plays the transition that matches the old and new state pair, and that
 * transition's completion callback hides the section being left. The only state is
 * currentInspectState. The first OnEnable only hides both sections, while every later enable also
 * re-enters Inspecting.
 */
using UnityEngine;
using UnityEngine.UI;

public class InspectTransitionManager : MonoBehaviour
{
    [SerializeField] private Transition inspectToLabelEditor;
    [SerializeField] private Transition labelEditorToInspect;

    [SerializeField] private Inspect inspectSection;
    [SerializeField] private LabelEditor labelEditorSection;

    [SerializeField] private LabelTextEditor labelTextEditor;
    [SerializeField] private SimpleTabGroup labelTabs;

    [SerializeField] private Button editLabelButton;
    [SerializeField] private DynamicUIButton btn_Back;

    [SerializeField] private InspectorContainer inspectorContainer;

    /// <summary>
    /// Holds the last state passed to SetInspectState. It is compared with the requested state to
    /// choose a transition, and before the first call it holds the enum's default value.
    /// </summary>
    private InspectState currentInspectState;

    private bool initialised;

    private void OnEnable()
    {
        btn_Back.AddListener(OnClickBack);
        editLabelButton.onClick.AddListener(OnClickEditLabel);

        //Start with both sections hidden
        inspectSection.gameObject.SetActive(false);
        labelEditorSection.gameObject.SetActive(false);

        //IMPORTANT - If this has already been initialised and the game object is being re-enabled
        if (initialised)
        {
            SetInspectState(InspectState.Inspecting);
        }

        initialised = true;

        //Overlays
        OverlayManager.OnOverlayAdded(gameObject);
    }

    private void OnDisable()
    {
        btn_Back.RemoveListener(OnClickBack);
        editLabelButton.onClick.RemoveListener(OnClickEditLabel);

        //Overlays
        OverlayManager.OnOverlayRemoved(gameObject);
    }

    /// <summary>
    /// Back has two meanings. While a label is being edited, it closes the text editor and returns
    /// to inspecting. Otherwise it animates the back button out and leaves inspect mode through
    /// InspectorContainer.ExitInspect.
    /// </summary>
    private void OnClickBack()
    {
        Debug.Log("On click back - " + currentInspectState.ToString());
        if (currentInspectState == InspectState.EditingLabel)
        {
            labelTextEditor.ExitEditing();
            SetInspectState(InspectState.Inspecting);
        }
        else
        {
            btn_Back.AnimateOut(null);
            inspectorContainer.ExitInspect();
        }
    }

    private void OnClickEditLabel()
    {
        SetInspectState(InspectState.EditingLabel);
    }

    /// <summary>
    /// The target section is switched on before any transition, so it is visible while the
    /// transition plays. Asking for the state already held re-activates the section but plays no
    /// transition.
    /// </summary>
    private void SetInspectState(InspectState state)
    {
        if (state == InspectState.Inspecting)
        {
            inspectSection.gameObject.SetActive(true);
            ActiveUIManager.ActivateUIArea(inspectSection.GetComponent<IUIArea>());
        }
        else if (state == InspectState.EditingLabel)
        {
            //NOTE - Force label editor to restart because it doesn't deactivate when leaving the scene like the inspect does
            labelEditorSection.gameObject.SetActive(false);

            labelEditorSection.gameObject.SetActive(true);
            ActiveUIManager.ActivateUIArea(labelEditorSection.GetComponent<IUIArea>());
        }

        // Leaving the editor disables tab transitions now, and inspecting is re-enabled when the
        // transition ends. Entering the editor does the reverse, so each section only takes input
        // once it has fully arrived.
        if (currentInspectState == InspectState.EditingLabel && state == InspectState.Inspecting)
        {
            labelEditorToInspect.DoTransition(OnExitedLabelEditor);
            labelTabs.DisableTransitions();
        }
        else if (currentInspectState == InspectState.Inspecting && state == InspectState.EditingLabel)
        {
            inspectToLabelEditor.DoTransition(OnExitedInspectSection);
            inspectSection.DisableInspecting();
        }
        
        // This must come last, because the comparisons above need the previous state.
        currentInspectState = state;
    }

    /// <summary>
    /// This is the completion callback of labelEditorToInspect, and it undoes the DisableInspecting
    /// done when the editor was entered.
    /// </summary>
    private void OnExitedLabelEditor()
    {
        Debug.Log("OnExitedLabelEditor");
        labelEditorSection.gameObject.SetActive(false);
        inspectSection.EnableInspecting();
    }

    /// <summary>
    /// This is the completion callback of inspectToLabelEditor, and it undoes the
    /// DisableTransitions done when the editor was left.
    /// </summary>
    private void OnExitedInspectSection()
    {
        Debug.Log("OnExitedInspectSection");
        inspectSection.gameObject.SetActive(false);
        labelTabs.EnableTransitions();
    }
}
