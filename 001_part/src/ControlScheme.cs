/*
 * Holds control scheme names and reports whether a touchscreen currently has more than one active
 * touch.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.EnhancedTouch;

public class ControlScheme {
    // Must match the respective sections of the ControlScheme.inputaction asset.
    public static string gamepadScheme = "Gamepad";
    public static string mouseScheme = "Keyboard&Mouse";
    public static string touchScheme = "Touch";

    public static bool MultipleTouchesRegistered() {
        // Reading activeTouches needs EnhancedTouch support enabled; a single finger returns
        // false.
        if (Touchscreen.current != null && UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches.Count > 1) {
            return true;
        }
        return false;
    }
}
