using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One on-screen tooltip: its text and the input icon of the current control scheme.
/// </summary>
public class Tooltip : MonoBehaviour
{
    public TextMeshProUGUI text_Tooltip;
    [SerializeField] private Image image_Icon;

    /// <summary>
    /// Replaces the whole tooltip text on each call.
    /// </summary>
    public void SetText(string text)
    {
        text_Tooltip.text = text;
    }

    public virtual void Show(TooltipData tooltipData)
    {
        SetText(LocalizationHandler.GetLocalizedString(tooltipData.text));
        if (image_Icon != null)
        {
            image_Icon.sprite = InputManager.currentControlScheme == ControlScheme.gamepadScheme ? tooltipData.icon_Gamepad : tooltipData.icon_KBM;
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
