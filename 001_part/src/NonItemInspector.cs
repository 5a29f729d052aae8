/*
 * Lets a right click on this UI object move the camera into an inspection mode and show extra
 * objects with an entry animation. Entering attaches exit listeners. Right clicks, shelf moves by
 * input, overlays opening and this component being disabled all funnel into ExitInspect, which
 * only asks CameraMover for the exit mode. The real teardown happens in OnMovedCamera, once the
 * camera reports a mode other than the inspection one: listeners are removed, the animations play
 * out, and the objects are deactivated when they finish.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class NonItemInspector : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    CameraMover cameraMover;
    [SerializeField]
    CameraMode cameraMode;
    [SerializeField]
    CameraMode cameraModeOnExit;
    [SerializeField]
    GameObject[] toActiveOnInspect;
    [SerializeField]
    AnimationGroup entryAnims;
    /// <summary>
    /// Set when a right click that exits inspection lands on this object or one of its children.
    /// The pointer-down from that click is then ignored instead of re-entering inspection, and the
    /// flag is cleared by the pointer-down it blocks.
    /// </summary>
    bool temporarilyBlockPointerDown = false;
    bool isInspecting = false;
    void Awake()
    {
        SetObjectsActive(false);
    }
    void OnDisable()
    {
        ExitInspect();
    }
    void AddExitListeners()
    {
        isInspecting = true;
        InputManager.controls.Gameplay.RightClickPressed.performed += OnRightClicked;
        CameraMover.onMovedCamera += OnMovedCamera;
        ShelvingAreaMover.onMovedShelvesByInput += ExitInspect;
        ItemGiver.onEnteredOverlay += ExitInspect;
        ItemPageGiver.onEnteredOverlay += ExitInspect;
        ItemIdentified.onEnteredOverlay += ExitInspect;
        InspectorContainer.onEnteredOverlay += ExitInspect;
    }
    void RemoveExitListeners()
    {
        isInspecting = false;
        InputManager.controls.Gameplay.RightClickPressed.performed -= OnRightClicked;
        CameraMover.onMovedCamera -= OnMovedCamera;
        ShelvingAreaMover.onMovedShelvesByInput -= ExitInspect;
        ItemGiver.onEnteredOverlay -= ExitInspect;
        ItemPageGiver.onEnteredOverlay -= ExitInspect;
        ItemIdentified.onEnteredOverlay -= ExitInspect;
        InspectorContainer.onEnteredOverlay -= ExitInspect;
    }
    void OnMovedCamera(CameraPosition cameraPosition)
    {
        if (cameraPosition.cameraMode != cameraMode)
        {
            RemoveExitListeners();
            entryAnims.AnimateOut(OnAnimatedOut);
        }
    }
    void ExitInspect()
    {
        if (!isInspecting)
        {
            return;
        }
        cameraMover.SetCameraMode(cameraModeOnExit);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (temporarilyBlockPointerDown)
        {
            // Ignore this click
            temporarilyBlockPointerDown = false;
            return;
        }
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (!isInspecting)
            {
                EnterInspect();
            }
        }
    }
    /// <summary>
    /// Listeners are attached before the camera mode changes. OnMovedCamera ignores a move whose
    /// mode equals cameraMode, so the move this call causes does not end inspection.
    /// </summary>
    void EnterInspect()
    {
        AddExitListeners();
        cameraMover.SetCameraMode(cameraMode);
        SetObjectsActive(true);
        entryAnims.AnimateIn();
    }
    void OnRightClicked(InputAction.CallbackContext obj)
    {
        if (InputManager.currentControlScheme == ControlScheme.mouseScheme)
        {
            GameObject uiGO = Utilities.GetTopmostItemUnderMouse();
            if (uiGO != null && (uiGO == gameObject || uiGO.transform.IsChildOf(transform)))
            {
                temporarilyBlockPointerDown = true;
            }
        }
        ExitInspect();
    }
    void OnAnimatedOut()
    {
        SetObjectsActive(false);
    }
    private void SetObjectsActive(bool isActive)
    {
        for (int i = 0; i < toActiveOnInspect.Length; i++)
        {
            toActiveOnInspect[i].SetActive(isActive);
        }
    }
}
