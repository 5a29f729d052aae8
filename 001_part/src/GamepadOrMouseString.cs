/*
 * Builds a localized tooltip by replacing its "[INPUT]" placeholder with the gamepad or the mouse
 * wording, chosen from the current control scheme.
 */
using UnityEngine.Localization;
using UnityEngine;

[System.Serializable]
public class GamepadOrMouseString {
    public LocalizedString tooltip;
    public LocalizedString inputString_Mouse;
    public LocalizedString inputString_Gamepad;

    public string Get () {
        return LocalizationHandler.GetLocalizedString(tooltip).Replace ("[INPUT]", GetGamepadOrMouseString ());
    }

    private string GetGamepadOrMouseString () {
        // Any scheme other than gamepad gets the mouse wording.
        if (InputManager.currentControlScheme == ControlScheme.gamepadScheme) {
            return LocalizationHandler.GetLocalizedString(inputString_Gamepad);
        }
        return LocalizationHandler.GetLocalizedString(inputString_Mouse);
    }
}
