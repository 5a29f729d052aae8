/*
 * Builds an input action asset in code, with a Keyboard&Mouse and a Gamepad control scheme and one
 * UI map holding the Submit and Cancel button actions. Callers reach the map through the UI
 * property, whose UIActions value reads the wrapper's fields, so every copy shares the same map
 * and actions; these stay off until Enable is called.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The input actions generated from the GamepadMouse input actions asset, used by the older title and intro screens:
/// a UI map with Submit and Cancel for keyboard and gamepad.
/// </summary>
public class @GamepadMouse
{
    public InputActionAsset asset { get; }

    public @GamepadMouse()
    {
        // Each wrapper creates its own asset, so two GamepadMouse objects hold separate actions
        // that are enabled apart.
        asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.name = "GamepadMouse";
        asset.AddControlScheme("Keyboard&Mouse", "<Keyboard>", "<Mouse>");
        asset.AddControlScheme("Gamepad", "<Gamepad>");

        // UI
        m_UI = asset.AddActionMap("UI");
        m_UI_Submit = m_UI.AddAction("Submit", InputActionType.Button, "<Keyboard>/enter", groups: "Keyboard&Mouse");
        m_UI_Submit.AddBinding("<Keyboard>/space", groups: "Keyboard&Mouse");
        // On the gamepad, Submit uses the east face button and Cancel the south one; each
        // binding's group ties it to its scheme.
        m_UI_Submit.AddBinding("<Gamepad>/buttonEast", groups: "Gamepad");
        m_UI_Cancel = m_UI.AddAction("Cancel", InputActionType.Button, "<Keyboard>/escape", groups: "Keyboard&Mouse");
        m_UI_Cancel.AddBinding("<Gamepad>/buttonSouth", groups: "Gamepad");
    }

    // UI
    private readonly InputActionMap m_UI;
    private readonly InputAction m_UI_Submit;
    private readonly InputAction m_UI_Cancel;
    public struct UIActions
    {
        private @GamepadMouse m_Wrapper;
        public UIActions(@GamepadMouse wrapper) { m_Wrapper = wrapper; }
        public InputAction @Submit => m_Wrapper.m_UI_Submit;
        public InputAction @Cancel => m_Wrapper.m_UI_Cancel;
        public InputActionMap Get() { return m_Wrapper.m_UI; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        /// <summary>
        /// Lets a UIActions value be passed wherever an InputActionMap is expected.
        /// </summary>
        public static implicit operator InputActionMap(UIActions set) { return set.Get(); }
    }
    /// <summary>
    /// The new struct carries only the wrapper reference.
    /// </summary>
    public UIActions @UI => new UIActions(this);
}
