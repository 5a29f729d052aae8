/*
 * Opens and closes the settings overlay from the settings action, ESC, a gamepad cancel or a
 * direct ToggleSettings call, and raises static enter and exit events. Opening instantiates a
 * fresh overlay and loads the settings module; closing asks the overlay to exit, and OnExit then
 * clears the state, unsubscribes and raises onExitSettings.
 */
using UnityEngine;
using NaughtyAttributes;
using TMPro;
using PathCreation;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Localization;

public class SettingsManager : MonoBehaviour
{
    public delegate void OnEnterSettingsEvent();
    public static event OnEnterSettingsEvent onEnterSettings;
    public delegate void OnExitSettingsEvent();
    public static event OnExitSettingsEvent onExitSettings;

    [SerializeField] private LocalizedString settingsTitle;
    [SerializeField] private MenuOverlayContainer prefab_MenuOverlay;
    [SerializeField] private MenuModule prefab_SettingsModule;
    /// <summary>
    /// Cleared by OnExit as well, so an overlay closed by its own exit path also leaves this false.
    /// </summary>
    private bool settingsActive;
    private MenuOverlayContainer menuOverlay;

    private void OnEnable()
    {
        InputManager.controls.GlobalActions.SettingsToggle.performed += OnPressedSettingsButton;
        InputManager.controls.GlobalActions.SettingsToggle_ESC.performed += OnPressedESC;
        InputManager.controls.Settings.GamepadCancel.performed += OnCancelled;
    }

    private void OnDisable()
    {
        InputManager.controls.GlobalActions.SettingsToggle.performed -= OnPressedSettingsButton;
        InputManager.controls.GlobalActions.SettingsToggle_ESC.performed -= OnPressedESC;
        InputManager.controls.Settings.GamepadCancel.performed -= OnCancelled;
    }

    private void OnCancelled(InputAction.CallbackContext context)
    {
        // Cancel only closes; it never opens the menu.
        if (settingsActive)
        {
            ToggleSettings();
        }
    }
    
    private void OnPressedESC(InputAction.CallbackContext context)
    {
        // With settings closed in Scene_Main or Scene_GameOver, ESC is ignored while another
        // overlay is active; otherwise it toggles.
        if (!settingsActive)
        {
            Scene activeScene = SceneManager.GetActiveScene();
            if (activeScene.name == "Scene_Main" || activeScene.name == "Scene_GameOver")
            {
                if (OverlayManager.IsOverlayActive())
                {
                    return;
                }
            }
        }
        ToggleSettings();
    }

    private void OnPressedSettingsButton(InputAction.CallbackContext context)
    {
        ToggleSettings();
    }

    public void ToggleSettings()
    {
        settingsActive = !settingsActive;
        if (settingsActive)
        {
            menuOverlay = Instantiate(prefab_MenuOverlay);
            menuOverlay.SetCanvasType(CanvasType.Settings);
            menuOverlay.LoadModule(prefab_SettingsModule, settingsTitle, 2970);
            // Subscribed on each new instance and removed in OnExit.
            menuOverlay.onExit += OnExit;
            onEnterSettings?.Invoke();
            CursorManager.ShowCursor();
        }
        else
        {
            // onExitSettings is raised only once the overlay invokes onExit.
            menuOverlay.Exit();
        }
    }

    private void OnExit()
    {
        settingsActive = false;
        menuOverlay.onExit -= OnExit;
        onExitSettings?.Invoke();
    }
}
