/*
 * Owns one lazily created MainInput shared through a static property, hands its action asset to
 * the PlayerInput, and tracks the current control scheme in a static field for other code.
 * Enabling turns on the global and UI action maps; disabling turns off the whole asset. While the
 * settings screen is open, the UI module's click and point actions are disabled for gamepad and
 * re-enabled for mouse.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;

public class InputManager : MonoBehaviour
{
    public delegate void OnControlsChangedEvent(PlayerInput input);
    public static event OnControlsChangedEvent onControlsChanged;

    [SerializeField]
    InputSystemUIInputModule uiInputModule;

    public PlayerInput playerInput;
    private static MainInput _controls;

    public static MainInput controls
    {
        get
        {
            if (_controls == null)
            {
                _controls = new MainInput();
            }
            return _controls;
        }
    }

    public static string currentControlScheme;

    void Awake()
    {
        // Giving PlayerInput the same asset means scheme changes and the static controls refer to
        // one set of actions.
        playerInput.actions = controls.asset;
        playerInput.neverAutoSwitchControlSchemes = false;
        currentControlScheme = playerInput.currentControlScheme;
    }

    void OnEnable()
    {
        playerInput.ActivateInput();
        playerInput.onControlsChanged += OnControlsChanged;
        
        ActivateActionMap(controls.GlobalActions);
        ActivateActionMap(controls.UI);

        SettingsManager.onEnterSettings += OnEnterSettings;
        SettingsManager.onExitSettings += OnExitSettings;
    }

    void OnDisable()
    {
        playerInput.onControlsChanged -= OnControlsChanged;

        controls.Disable();

        SettingsManager.onEnterSettings -= OnEnterSettings;
        SettingsManager.onExitSettings -= OnExitSettings;
    }

    public static void DeactivateActionMap(InputActionMap actionMap)
    {
        // Both helpers return early if the map is already in the wanted state.
        if (!actionMap.enabled)
        {
            return;
        }

        actionMap.Disable();
    }

    public static void ActivateActionMap(InputActionMap actionMap)
    {
        if (actionMap.enabled)
        {
            return;
        }

        actionMap.Enable();
    }

    private void OnEnterSettings()
    {
        if (currentControlScheme == ControlScheme.gamepadScheme)
        {
            DisableMouse();
        }
    }

    private void OnExitSettings()
    {
        // Leaving settings always restores mouse actions, whatever the scheme.
        EnableMouse();
    }

    private void EnableMouse()
    {
        uiInputModule.leftClick.action.Enable();
        uiInputModule.point.action.Enable();
    }

    private void DisableMouse()
    {
        uiInputModule.leftClick.action.Disable();
        uiInputModule.point.action.Disable();
    }

    private void OnControlsChanged(UnityEngine.InputSystem.PlayerInput input)
    {
        currentControlScheme = input.currentControlScheme;

        onControlsChanged?.Invoke(input);

        // Switching scheme inside settings must toggle the mouse here, since OnEnterSettings only
        // ran once on entry.
        if (ActiveCanvasHandler.activeCanvas == CanvasType.Settings)
        {
            if(currentControlScheme == ControlScheme.mouseScheme)
                EnableMouse();
            else if(currentControlScheme == ControlScheme.gamepadScheme)
                DisableMouse();
        }
    }
}
