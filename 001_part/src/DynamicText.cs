/*
 * Keeps a TextMeshPro label in sync with the active control scheme, rebuilding its localized
 * string whenever the controls change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;

public class DynamicText : MonoBehaviour {

    [SerializeField] TextMeshProUGUI text;
    [SerializeField] GamepadOrMouseString strings;

    private void OnEnable () {
        InputManager.onControlsChanged += OnControlsChanged;
        // Refreshes immediately, since the scheme may have changed while the object was disabled.
        UpdateString ();
    }

    private void OnDisable () {
        InputManager.onControlsChanged -= OnControlsChanged;
    }

    private void OnControlsChanged (PlayerInput input) {
        UpdateString ();
    }

    private void UpdateString () {
        text.text = strings.Get ();
    }
}
