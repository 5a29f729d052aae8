/*
 * Shows or hides a tooltip text, animating only when its state or text changes.
 */
using TMPro;
using UnityEngine;

public class MapTooltip : MonoBehaviour
{
    public TextMeshProUGUI text_Tooltip;

    public EntryAnimBase anim;

    /// <summary>
    /// Starts false, so the first empty text animates the tooltip out; a non-empty text animates in
    /// only when it differs or the tooltip was hidden.
    /// </summary>
    private bool isEmpty;

    public void UpdateText(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            if (!isEmpty)
            {
                anim.AnimateOut(null);
                isEmpty = true;
            }
        }
        else
        {
            if (text_Tooltip.text != str || isEmpty)
            {
                text_Tooltip.text = str;
                anim.AnimateIn(null);
                isEmpty = false;
            }
        }
    }
}
