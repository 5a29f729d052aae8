/*
 * Turns gamepad stick and touch input into a virtual mouse device so the UI sees ordinary pointer
 * events, and keeps an on-screen image on that pointer. OnEnable adds the device, pairs it with
 * the player's input user and hooks UpdateMotion to run after every input update. OnDisable undoes
 * those steps but keeps the device object, so a later enable adds the same one back.
 * OnControlsChanged swaps between the system cursor and the image when the scheme changes, and
 * Update swaps the image's sprite when GlobalReferences.mouseMode changes.
 */
using UnityEngine;
using UnityEngine.InputSystem.UI;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.InputSystem.EnhancedTouch;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.InputSystem.Users;
using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;

/// <summary>
/// The on-screen cursor for gamepad and touch: a virtual mouse moved by the stick or finger, drawn
/// with the cursor texture that CursorManager hands it.
/// </summary>
public class SoftwareCursor : MonoBehaviour {

    [SerializeField] private Sprite mouse_NormalMode;
    [SerializeField] private Sprite mouse_ButtonMode;
    [SerializeField] private Sprite mouse_PageLeft;
    [SerializeField] private Sprite mouse_PageRight;

    [SerializeField] private Image cursorImage;
    [SerializeField] private PlayerInput playerInput;
    [SerializeField] private RectTransform cursorTransform;
    [SerializeField] private Canvas canvas;
    [SerializeField] private RectTransform canvasRectTransform;
    [SerializeField] private float maxCursorSpeed = 1000f;
    [SerializeField] private float cursorAcceleration = 1000f;

    /// <summary>
    /// Builds up while the stick is held and drops to zero whenever the stick returns to rest, so
    /// each new push starts slow.
    /// </summary>
    private float currentCursorSpeed;
    private MouseMode previousMouseMode;

    /// <summary>
    /// Last left-button state written to the virtual mouse. Button state is only written when the
    /// gamepad button differs from this.
    /// </summary>
    private bool previousMouseState;
    private Mouse virtualMouse;
    /// <summary>
    /// Cached before the virtual mouse is added, so it holds whatever mouse was current beforehand
    /// rather than the virtual one.
    /// </summary>
    private Mouse currentMouse;

    /// <summary>
    /// Empty at start, so the first OnControlsChanged call, made from OnEnable, applies the active
    /// scheme if it is one of the three handled.
    /// </summary>
    private string previousControlScheme = "";


    private void OnEnable() {

        currentMouse = Mouse.current;

        // The device is created once. On later enables the same object is added back, because
        // OnDisable removed it.
        if (virtualMouse == null) {
            virtualMouse = (Mouse)InputSystem.AddDevice("VirtualMouse");
        }
        else if (!virtualMouse.added) {
            InputSystem.AddDevice(virtualMouse);
        }

        InputUser.PerformPairingWithDevice(virtualMouse, playerInput.user);

        if (cursorTransform != null) {
            Vector2 position = cursorTransform.position;
            InputState.Change(virtualMouse.position, position);
        }

        InputSystem.onAfterUpdate += UpdateMotion;
        playerInput.onControlsChanged += OnControlsChanged;

        // Called once by hand because onControlsChanged only fires on later changes.
        OnControlsChanged(playerInput);

        CursorManager.SetSoftwareCursor(this);
    }

    private void OnDisable() {

        CursorManager.DeregisterSoftwareCursor();

        InputSystem.onAfterUpdate -= UpdateMotion;
        playerInput.onControlsChanged -= OnControlsChanged;

        if (virtualMouse != null && virtualMouse.added) {
            InputSystem.RemoveDevice(virtualMouse);
        }
    }

    private void Awake() {
        EnhancedTouchSupport.Enable();
    }

    private void UpdateMotion() {

        if (virtualMouse == null)
            return;

        // Touch drives the pointer only while the touch scheme is active, and only the first
        // active touch counts.
        if (Touchscreen.current != null && playerInput.currentControlScheme == ControlScheme.touchScheme) {

            if (Touch.activeTouches.Count > 0) {

                Vector2 touchPosition = Touch.activeTouches[0].screenPosition;

                InputState.Change(virtualMouse.position, touchPosition);

                if (Mouse.current != null) {
                    InputState.Change(Mouse.current.position, touchPosition);
                }

                // The same point also goes to Mouse.current and the touchscreen, so reads of
                // either device agree with the virtual mouse.
                InputState.Change(Touchscreen.current.position, touchPosition);

                AnchorCursor(touchPosition);
            }
        }

        else if (Gamepad.current != null && playerInput.currentControlScheme == ControlScheme.gamepadScheme) {

            Vector2 stickInput = Gamepad.current.leftStick.ReadValue();

            if (Mathf.Approximately(0f, stickInput.x) &&
                Mathf.Approximately(0f, stickInput.y)) 
            {
                currentCursorSpeed = 0f;
            }
            else {
                // Speed builds with how far the stick is pushed. With the defaults and the stick
                // held fully, speed reaches the 1000 cap after about one second.
                // The settings' percentages scale both, 50 % giving the serialized values.
                PlayerPrefData settings = PlayerPrefManager.Instance.playerPrefData;
                currentCursorSpeed += cursorAcceleration * (settings.cursorAcceleration / 50f) * stickInput.magnitude * Time.deltaTime;
                currentCursorSpeed = Mathf.Clamp(currentCursorSpeed, 0f, maxCursorSpeed * (settings.controllerSensitivity / 50f));

                // Worked example at the 1000 cap with the stick fully right at 60 frames a second:
                // delta is (1000 × 1/60, 0), about 16.7 pixels each frame.
                Vector2 deltaValue = stickInput * currentCursorSpeed * Time.deltaTime;
                Vector2 currentPosition = virtualMouse.position.ReadValue();
                Vector2 newPosition = currentPosition + deltaValue;

                // Keeps the pointer and image on screen. Speed still builds while the stick pushes
                // against an edge.
                newPosition.x = Mathf.Clamp(newPosition.x, 0f, Screen.width);
                newPosition.y = Mathf.Clamp(newPosition.y, 0f, Screen.height);

                InputState.Change(virtualMouse.position, newPosition);
                InputState.Change(virtualMouse.delta, deltaValue);

                if (Mouse.current != null) {
                    InputState.Change(Mouse.current.position, newPosition);
                }

                AnchorCursor(newPosition);
            }

            // buttonEast acts as the left mouse button. The state is copied first so that writing
            // the button does not reset the position or delta already set this update.
            bool isGamepadAPressed = Gamepad.current.buttonEast.IsPressed();

            if (previousMouseState != isGamepadAPressed) {

                MouseState mouseState = new MouseState();

                virtualMouse.CopyState(out mouseState);

                mouseState.WithButton(MouseButton.Left, isGamepadAPressed);

                InputState.Change(virtualMouse, mouseState);

                previousMouseState = isGamepadAPressed;
            }
        }
    }

    private void AnchorCursor(Vector2 position) {

        Vector2 anchoredPosition;

        // Screen-space overlay canvases take a null camera. Other render modes use Camera.main to
        // convert the point into the canvas rectangle's local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
           canvasRectTransform,
           position,
           canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : Camera.main,
           out anchoredPosition
        );

        cursorTransform.anchoredPosition = anchoredPosition;
    }

    private void OnControlsChanged(PlayerInput input) {

        // Each branch runs only on a real switch into its scheme, so repeated notifications for
        // the same scheme change nothing, and any other scheme name leaves the state as it was.
        if (playerInput.currentControlScheme == ControlScheme.mouseScheme &&
            previousControlScheme != ControlScheme.mouseScheme) {

            Debug.Log("CHANGE CONTROLS: " + playerInput.currentControlScheme);

            cursorTransform.gameObject.SetActive(false);
            Cursor.visible = true;

            previousControlScheme = ControlScheme.mouseScheme;
        }

        else if (playerInput.currentControlScheme == ControlScheme.touchScheme &&
          previousControlScheme != ControlScheme.touchScheme) {

            Debug.Log("CHANGE CONTROLS: " + playerInput.currentControlScheme);

            cursorTransform.gameObject.SetActive(true);
            Cursor.visible = false;

            previousControlScheme = ControlScheme.touchScheme;
        }

        else if (playerInput.currentControlScheme == ControlScheme.gamepadScheme &&
         previousControlScheme != ControlScheme.gamepadScheme) {

            Debug.Log("CHANGE CONTROLS: " + playerInput.currentControlScheme);

            cursorTransform.gameObject.SetActive(true);
            Cursor.visible = false;

            // On a switch to gamepad the virtual mouse starts where the previous pointer was. A
            // reading with both coordinates at or below zero is treated as having no position and
            // is replaced by the screen centre, (960, 540) on a 1920 × 1080 screen.
            if (currentMouse != null && previousControlScheme == ControlScheme.mouseScheme) {

                Vector2 mousePos = currentMouse.position.ReadValue();

                if (mousePos.x <= 0f && mousePos.y <= 0f)
                {
                    mousePos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
                }

                MoveVirtualMouse(mousePos);
            }
            else if (Touchscreen.current != null && previousControlScheme == ControlScheme.touchScheme) {

                Vector2 touchPos = Touchscreen.current.position.ReadValue();

                if (touchPos.x <= 0f && touchPos.y <= 0f)
                {
                    touchPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
                }

                MoveVirtualMouse(touchPos);
            }
            else {
                Vector2 newPosition = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

                MoveVirtualMouse(newPosition);
            }

            previousControlScheme = ControlScheme.gamepadScheme;
        }
    }

    private void Update() {

        // Only reacts when the mode changes, so a sprite set by UpdateCursorTexture stays until
        // the next mode switch. Modes other than these four keep the current sprite.
        if (previousMouseMode != GlobalReferences.mouseMode) {

            if (GlobalReferences.mouseMode == MouseMode.Normal) {
                cursorImage.sprite = mouse_NormalMode;
            }
            else if (GlobalReferences.mouseMode == MouseMode.Button) {
                cursorImage.sprite = mouse_ButtonMode;
            }
            else if (GlobalReferences.mouseMode == MouseMode.PageTurnLeft) {
                cursorImage.sprite = mouse_PageLeft;
            }
            else if (GlobalReferences.mouseMode == MouseMode.PageTurnRight) {
                cursorImage.sprite = mouse_PageRight;
            }

            previousMouseMode = GlobalReferences.mouseMode;
        }
    }

    public void Show() {
        cursorTransform.gameObject.SetActive(true);
    }

    public void Hide() {
        cursorTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Draws the given cursor texture, placed so its hotspot (from the top-left, in pixels) sits on
    /// the pointer.
    /// </summary>
    public void UpdateCursorTexture(Texture2D texture, Vector2 hotspot) {
        if (texture == null) return;
        // The hotspot counts down from the top-left, while a sprite pivot is a fraction counted up
        // from the bottom-left. For a 32 × 32 texture, a hotspot of (0, 0) gives pivot (0, 1), the
        // top-left corner, and (16, 16) gives (0.5, 0.5).
        Vector2 pivot = new Vector2(hotspot.x / texture.width, 1f - hotspot.y / texture.height);
        cursorImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), pivot);
        // The transform uses the same pivot, so its anchored position, which AnchorCursor sets to
        // the pointer, lands on the hotspot.
        cursorTransform.pivot = pivot;
    }

    public void MoveVirtualMouse(Vector2 screenPos)
    {
        InputState.Change(virtualMouse.position, screenPos);
        AnchorCursor(screenPos);
    } 
}
