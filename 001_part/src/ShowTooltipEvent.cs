/*
 * Sequence step that builds a localized tooltip and replaces its [INPUT] placeholder with a prompt
 * for the current control scheme. The prompt is either an inline sprite tag or a localized text,
 * chosen by useSprites. On the gamepad scheme it uses the PlayStation variant when the current
 * gamepad is a DualShock and the generic gamepad variant otherwise. Any other scheme gets the
 * keyboard variant.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = "Data/SequencedEvent/ShowTooltip")]
public class ShowTooltipEvent : SequencedEvent
{
    [SerializeField] private LocalizedString tooltip;
    public TriggerCheck[] requiredTriggers;
    [SerializeField] private bool useSprites = true;
    [ShowIf("useSprites"), SerializeField] private int spriteIndex_Input_Keyboard;
    [ShowIf("useSprites"), SerializeField] private int spriteIndex_Input_Gamepad;
    [ShowIf("useSprites"), SerializeField] private int spriteIndex_Input_Gamepad_PlayStation;
    [ShowIf("useSprites"), SerializeField] private int spriteIndex_Input_Switch;
    [HideIf("useSprites"), SerializeField] private LocalizedString inputString_Keyboard;
    [HideIf("useSprites"), SerializeField] private LocalizedString inputString_Gamepad;
    [HideIf("useSprites"), SerializeField] private LocalizedString inputString_Gamepad_PlayStation;
    [HideIf("useSprites"), SerializeField] private LocalizedString inputString_Switch;

    public string GetTooltip()
    {
        if(useSprites)
            return LocalizationHandler.GetLocalizedString(tooltip).Replace("[INPUT]", GetSpriteString());
        return LocalizationHandler.GetLocalizedString(tooltip).Replace("[INPUT]", GetString());
    }

    private string GetSpriteString()
    {
        // The keyboard index is the default and is kept for every scheme other than the gamepad
        // scheme.
        int spriteIndex = spriteIndex_Input_Keyboard;
        if (InputManager.currentControlScheme == ControlScheme.gamepadScheme)
        {
            Gamepad gamepad = Gamepad.current;
            // On the gamepad scheme with no current gamepad, this falls through to the generic
            // gamepad index.
            if (gamepad != null && gamepad is DualShockGamepad)
                spriteIndex = spriteIndex_Input_Gamepad_PlayStation;
            else
                spriteIndex = spriteIndex_Input_Gamepad;
        }

        // With index 5, the result is a sprite tag named Controller_Help_Grid_5, wrapped in a font
        // tag so the sprite is drawn through that font asset.
        return "<font=\"EBGaramond08-Regular SDF_Normal\"><sprite name=Controller_Help_Grid_" +
                            spriteIndex + "></font>";
    }

    private string GetString()
    {
        if(InputManager.currentControlScheme == ControlScheme.gamepadScheme)
        {
            Gamepad gamepad = Gamepad.current;
            if (gamepad != null && gamepad is DualShockGamepad)
                return LocalizationHandler.GetLocalizedString(inputString_Gamepad_PlayStation);
            else
                return LocalizationHandler.GetLocalizedString(inputString_Gamepad);
        }
        return LocalizationHandler.GetLocalizedString(inputString_Keyboard);
    }
}
