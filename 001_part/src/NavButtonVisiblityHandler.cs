/*
 * Shows or hides the four camera navigation buttons based on the current game state. It listens
 * for mode changes, camera moves, shelf moves and the bios entering or exiting. Each of these
 * reruns UpdateVisibility, which reads the current state afresh rather than using the event
 * arguments. All buttons stay hidden while the bios are active, outside Gameplay mode, or when the
 * camera is in any mode other than Normal or Desk.
 */
using UnityEngine;

public class NavButtonVisiblityHandler : MonoBehaviour
{
    [SerializeField]
    NavButton button_Up;
    [SerializeField]
    NavButton button_Down;
    [SerializeField]
    NavButton button_Left;
    [SerializeField]
    NavButton button_Right;
    [SerializeField]
    ShelvingAreaMover shelvingAreaMover;
    [SerializeField]
    CharacterBios characterBios;
    /// <summary>
    /// Subscribes first and then calls UpdateVisibility once, because the events only fire on later
    /// changes; without this call the buttons would keep whatever state they had when enabled.
    /// </summary>
    void OnEnable()
    {
        ModeTracker.onModeChanged += OnModeChanged;
        CameraMover.onMovedCamera += OnMovedCamera;
        shelvingAreaMover.onMovedShelves += OnMovedShelves;
        characterBios.onEnterBios += UpdateVisibility;
        characterBios.onExitBios += UpdateVisibility;
        UpdateVisibility();
    }
    void OnDisable()
    {
        ModeTracker.onModeChanged -= OnModeChanged;
        CameraMover.onMovedCamera -= OnMovedCamera;
        shelvingAreaMover.onMovedShelves -= OnMovedShelves;
        characterBios.onEnterBios -= UpdateVisibility;
        characterBios.onExitBios -= UpdateVisibility;
    }
    void OnModeChanged(Mode currentMode)
    {
        UpdateVisibility();
    }
    void OnMovedCamera(CameraPosition cameraPos)
    {
        UpdateVisibility();
    }
    void OnMovedShelves()
    {
        UpdateVisibility();
    }
    void UpdateVisibility()
    {
        // Bios active
        if (characterBios.isActive)
        {
            HideAll();
            return;
        }
        if (ModeTracker.currentMode != Mode.Gameplay)
        {
            HideAll();
            return;
        }
        // Not in desk/shelf camera mode
        if (CameraMover.currentCameraMode != CameraMode.Normal && CameraMover.currentCameraMode != CameraMode.Desk)
        {
            HideAll();
            return;
        }
        // Left/right
        if (shelvingAreaMover.shelvingPosition == ShelvingPosition.Right)
        {
            // Left is hidden only at the Right shelf position, and Right is hidden only at the
            // Left position, so any other ShelvingPosition value shows both buttons.
            button_Left.gameObject.SetActive(false);
        }
        else
        {
            button_Left.gameObject.SetActive(true);
        }
        if (shelvingAreaMover.shelvingPosition == ShelvingPosition.Left)
        {
            button_Right.gameObject.SetActive(false);
        }
        else
        {
            button_Right.gameObject.SetActive(true);
        }
        // Normal shows only Down and Desk shows only Up; the earlier check guarantees the mode is
        // one of these two here.
        if (CameraMover.currentCameraMode == CameraMode.Normal)
        {
            button_Down.gameObject.SetActive(true);
            button_Up.gameObject.SetActive(false);
        }
        else if (CameraMover.currentCameraMode == CameraMode.Desk)
        {
            button_Down.gameObject.SetActive(false);
            button_Up.gameObject.SetActive(true);
        }
    }
    void HideAll()
    {
        button_Up.gameObject.SetActive(false);
        button_Down.gameObject.SetActive(false);
        button_Left.gameObject.SetActive(false);
        button_Right.gameObject.SetActive(false);
    }
}
