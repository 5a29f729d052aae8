/*
 * Tooltip content: keyboard-and-mouse and gamepad icons, localized text, flags for single use and
 * for also showing as narration, and an ID taken from the asset name.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/TooltipData"))]
public class TooltipData : ScriptableObjectWithID
{
    public Sprite icon_KBM, icon_Gamepad;
    public LocalizedString text;
    public GamepadOrMouseString gamepadOrMouseString;
    public bool isSingleUse;
    public bool alsoShowAsNarration;
}
