/*
 * Builds the input setup in code when constructed, not from an asset file: it creates an
 * InputActionAsset, adds three control schemes, then four action maps whose actions each carry
 * bindings tagged with a scheme group. Each action is kept in a private readonly field, and the
 * nested structs are small views that read those fields back through the wrapper. Callers enable
 * either the whole asset or one map at a time through a view. Actions made this way start
 * disabled, so nothing fires until one of the Enable methods is called.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions as generated from the MainInput input actions asset: the GlobalActions, UI, Gameplay and
/// Settings maps with their bindings, in the Keyboard&amp;Mouse, Gamepad and Touch control schemes.
/// </summary>
public class @MainInput
{
    /// <summary>
    /// Each constant names a control scheme and is also the group string on bindings, so a scheme
    /// and its bindings always stay in step.
    /// </summary>
    const string KeyboardMouse = "Keyboard&Mouse";
    const string Gamepad = "Gamepad";
    const string Touch = "Touch";

    public InputActionAsset asset { get; }

    public @MainInput()
    {
        // Every MainInput makes its own asset, so two instances have separate action states and
        // enabling one leaves the other alone.
        asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.name = "MainInput";
        // The Keyboard&Mouse scheme lists two device requirements, a keyboard and a mouse.
        asset.AddControlScheme(KeyboardMouse, "<Keyboard>", "<Mouse>");
        asset.AddControlScheme(Gamepad, "<Gamepad>");
        asset.AddControlScheme(Touch, "<Touchscreen>");

        // GlobalActions
        m_GlobalActions = asset.AddActionMap("GlobalActions");
        // Start on a gamepad and Escape on a keyboard are two separate actions, so listeners must
        // subscribe to both to catch a settings toggle from either device.
        m_GlobalActions_SettingsToggle = m_GlobalActions.AddAction("SettingsToggle", InputActionType.Button, "<Gamepad>/start", groups: Gamepad);
        m_GlobalActions_SettingsToggle_ESC = m_GlobalActions.AddAction("SettingsToggle_ESC", InputActionType.Button, "<Keyboard>/escape", groups: KeyboardMouse);

        // UI
        m_UI = asset.AddActionMap("UI");
        // PassThrough hands on every position change as it comes, without the press and release
        // handling that Button actions get.
        m_UI_Point = m_UI.AddAction("Point", InputActionType.PassThrough, "<Mouse>/position", groups: KeyboardMouse);
        m_UI_Point.AddBinding("<Touchscreen>/position", groups: Touch);
        m_UI_Click = m_UI.AddAction("Click", InputActionType.Button, "<Mouse>/leftButton", groups: KeyboardMouse);
        // The gamepad's east button is bound to both Click and Submit, so one press performs both
        // while the UI map is enabled.
        m_UI_Click.AddBinding("<Gamepad>/buttonEast", groups: Gamepad);
        m_UI_Click.AddBinding("<Touchscreen>/press", groups: Touch);
        m_UI_Submit = m_UI.AddAction("Submit", InputActionType.Button, "<Keyboard>/enter", groups: KeyboardMouse);
        m_UI_Submit.AddBinding("<Gamepad>/buttonEast", groups: Gamepad);
        m_UI_Cancel = m_UI.AddAction("Cancel", InputActionType.Button, "<Keyboard>/escape", groups: KeyboardMouse);
        // The gamepad's south button drives both Cancel and GamepadCancel here, and also
        // RightClickPressed in Gameplay and GamepadCancel in Settings; which of these fire depends
        // only on which maps are enabled.
        m_UI_Cancel.AddBinding("<Gamepad>/buttonSouth", groups: Gamepad);
        m_UI_GamepadCancel = m_UI.AddAction("GamepadCancel", InputActionType.Button, "<Gamepad>/buttonSouth", groups: Gamepad);

        // Gameplay
        m_Gameplay = asset.AddActionMap("Gameplay");
        m_Gameplay_AddItemToSlot = m_Gameplay.AddAction("AddItemToSlot", InputActionType.Button, "<Gamepad>/buttonNorth", groups: Gamepad);
        m_Gameplay_ClickReleased = m_Gameplay.AddAction("ClickReleased", InputActionType.Button, "<Mouse>/leftButton", "Press(behavior=1)", KeyboardMouse);
        m_Gameplay_ClickReleased.AddBinding("<Gamepad>/buttonEast", groups: Gamepad);
        m_Gameplay_ClickReleased.AddBinding("<Touchscreen>/press", groups: Touch);
        // On a gamepad this shares buttonSouth with the cancel actions of the UI and Settings
        // maps.
        m_Gameplay_RightClickPressed = m_Gameplay.AddAction("RightClickPressed", InputActionType.Button, "<Mouse>/rightButton", groups: KeyboardMouse);
        m_Gameplay_RightClickPressed.AddBinding("<Gamepad>/buttonSouth", groups: Gamepad);
        m_Gameplay_HoldForZoom = m_Gameplay.AddAction("HoldForZoom", InputActionType.Button, "<Keyboard>/shift", groups: KeyboardMouse);
        m_Gameplay_HoldForZoom.AddBinding("<Gamepad>/leftTrigger", groups: Gamepad);
        // The shoulder actions also answer to Q and E, giving the keyboard the same pair of left
        // and right controls.
        m_Gameplay_LeftShoulder = m_Gameplay.AddAction("LeftShoulder", InputActionType.Button, "<Gamepad>/leftShoulder", groups: Gamepad);
        m_Gameplay_LeftShoulder.AddBinding("<Keyboard>/q", groups: KeyboardMouse);
        m_Gameplay_RightShoulder = m_Gameplay.AddAction("RightShoulder", InputActionType.Button, "<Gamepad>/rightShoulder", groups: Gamepad);
        m_Gameplay_RightShoulder.AddBinding("<Keyboard>/e", groups: KeyboardMouse);
        // The two bindings give different scales: the left stick reports a deflection from -1 to
        // 1, while mouse delta reports pixels moved since the last update.
        m_Gameplay_MovePointer = m_Gameplay.AddAction("MovePointer", InputActionType.Value, "<Gamepad>/leftStick", groups: Gamepad);
        m_Gameplay_MovePointer.AddBinding("<Mouse>/delta", groups: KeyboardMouse);
        // MoveView has no keyboard or mouse binding, so it only reads the gamepad's right stick.
        m_Gameplay_MoveView = m_Gameplay.AddAction("MoveView", InputActionType.Value, "<Gamepad>/rightStick", groups: Gamepad);
        // The four Select actions have keyboard number keys only and no gamepad binding.
        m_Gameplay_Select1 = m_Gameplay.AddAction("Select1", InputActionType.Button, "<Keyboard>/1", groups: KeyboardMouse);
        m_Gameplay_Select2 = m_Gameplay.AddAction("Select2", InputActionType.Button, "<Keyboard>/2", groups: KeyboardMouse);
        m_Gameplay_Select3 = m_Gameplay.AddAction("Select3", InputActionType.Button, "<Keyboard>/3", groups: KeyboardMouse);
        m_Gameplay_Select4 = m_Gameplay.AddAction("Select4", InputActionType.Button, "<Keyboard>/4", groups: KeyboardMouse);

        // Settings
        m_Settings = asset.AddActionMap("Settings");
        // This is the only action in the Settings map, so enabling that map alone adds just this
        // cancel.
        m_Settings_GamepadCancel = m_Settings.AddAction("GamepadCancel", InputActionType.Button, "<Gamepad>/buttonSouth", groups: Gamepad);
    }

    /// <summary>
    /// Enables every map at once; the per-map Enable on the structs enables a single map.
    /// </summary>
    public void Enable() { asset.Enable(); }

    public void Disable() { asset.Disable(); }

    /// <summary>
    /// Returns null for an unknown name unless throwIfNotFound is true. Because GamepadCancel
    /// exists in both the UI and Settings maps, the "UI/GamepadCancel" or "Settings/GamepadCancel"
    /// form picks one of them.
    /// </summary>
    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    // GlobalActions
    private readonly InputActionMap m_GlobalActions;
    /// <summary>
    /// Readonly, and assigned only in the constructor, so the views below always hand out the same
    /// action objects.
    /// </summary>
    private readonly InputAction m_GlobalActions_SettingsToggle;
    private readonly InputAction m_GlobalActions_SettingsToggle_ESC;
    public struct GlobalActionsActions
    {
        /// <summary>
        /// The struct holds only a reference to the wrapper, so every copy of a view reads the same
        /// actions and map.
        /// </summary>
        private @MainInput m_Wrapper;
        public GlobalActionsActions(@MainInput wrapper) { m_Wrapper = wrapper; }
        public InputAction @SettingsToggle => m_Wrapper.m_GlobalActions_SettingsToggle;
        public InputAction @SettingsToggle_ESC => m_Wrapper.m_GlobalActions_SettingsToggle_ESC;
        public InputActionMap Get() { return m_Wrapper.m_GlobalActions; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        /// <summary>
        /// Lets a view be passed wherever an InputActionMap is expected, for example to code that
        /// enables or inspects a map.
        /// </summary>
        public static implicit operator InputActionMap(GlobalActionsActions set) { return set.Get(); }
    }
    /// <summary>
    /// Each access builds a new view struct, so views cost nothing to keep or throw away.
    /// </summary>
    public GlobalActionsActions @GlobalActions => new GlobalActionsActions(this);

    // UI
    private readonly InputActionMap m_UI;
    private readonly InputAction m_UI_Point;
    private readonly InputAction m_UI_Click;
    private readonly InputAction m_UI_Submit;
    private readonly InputAction m_UI_Cancel;
    private readonly InputAction m_UI_GamepadCancel;
    public struct UIActions
    {
        private @MainInput m_Wrapper;
        public UIActions(@MainInput wrapper) { m_Wrapper = wrapper; }
        public InputAction @Point => m_Wrapper.m_UI_Point;
        public InputAction @Click => m_Wrapper.m_UI_Click;
        public InputAction @Submit => m_Wrapper.m_UI_Submit;
        public InputAction @Cancel => m_Wrapper.m_UI_Cancel;
        public InputAction @GamepadCancel => m_Wrapper.m_UI_GamepadCancel;
        public InputActionMap Get() { return m_Wrapper.m_UI; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public static implicit operator InputActionMap(UIActions set) { return set.Get(); }
    }
    /// <summary>
    /// Same kind of view as GlobalActions, here over the UI map.
    /// </summary>
    public UIActions @UI => new UIActions(this);

    // Gameplay
    private readonly InputActionMap m_Gameplay;
    private readonly InputAction m_Gameplay_AddItemToSlot;
    private readonly InputAction m_Gameplay_ClickReleased;
    private readonly InputAction m_Gameplay_RightClickPressed;
    private readonly InputAction m_Gameplay_HoldForZoom;
    private readonly InputAction m_Gameplay_LeftShoulder;
    private readonly InputAction m_Gameplay_RightShoulder;
    private readonly InputAction m_Gameplay_MovePointer;
    private readonly InputAction m_Gameplay_MoveView;
    private readonly InputAction m_Gameplay_Select1;
    private readonly InputAction m_Gameplay_Select2;
    private readonly InputAction m_Gameplay_Select3;
    private readonly InputAction m_Gameplay_Select4;
    public struct GameplayActions
    {
        private @MainInput m_Wrapper;
        public GameplayActions(@MainInput wrapper) { m_Wrapper = wrapper; }
        public InputAction @AddItemToSlot => m_Wrapper.m_Gameplay_AddItemToSlot;
        public InputAction @ClickReleased => m_Wrapper.m_Gameplay_ClickReleased;
        public InputAction @RightClickPressed => m_Wrapper.m_Gameplay_RightClickPressed;
        public InputAction @HoldForZoom => m_Wrapper.m_Gameplay_HoldForZoom;
        public InputAction @LeftShoulder => m_Wrapper.m_Gameplay_LeftShoulder;
        public InputAction @RightShoulder => m_Wrapper.m_Gameplay_RightShoulder;
        public InputAction @MovePointer => m_Wrapper.m_Gameplay_MovePointer;
        public InputAction @MoveView => m_Wrapper.m_Gameplay_MoveView;
        public InputAction @Select1 => m_Wrapper.m_Gameplay_Select1;
        public InputAction @Select2 => m_Wrapper.m_Gameplay_Select2;
        public InputAction @Select3 => m_Wrapper.m_Gameplay_Select3;
        public InputAction @Select4 => m_Wrapper.m_Gameplay_Select4;
        public InputActionMap Get() { return m_Wrapper.m_Gameplay; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public static implicit operator InputActionMap(GameplayActions set) { return set.Get(); }
    }
    /// <summary>
    /// Same kind of view, here over the Gameplay map.
    /// </summary>
    public GameplayActions @Gameplay => new GameplayActions(this);

    // Settings
    private readonly InputActionMap m_Settings;
    private readonly InputAction m_Settings_GamepadCancel;
    public struct SettingsActions
    {
        private @MainInput m_Wrapper;
        public SettingsActions(@MainInput wrapper) { m_Wrapper = wrapper; }
        public InputAction @GamepadCancel => m_Wrapper.m_Settings_GamepadCancel;
        public InputActionMap Get() { return m_Wrapper.m_Settings; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public static implicit operator InputActionMap(SettingsActions set) { return set.Get(); }
    }
    /// <summary>
    /// Same kind of view, here over the Settings map's single action.
    /// </summary>
    public SettingsActions @Settings => new SettingsActions(this);
}
