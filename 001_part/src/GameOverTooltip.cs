/*
 * Shows the base tooltip, then a second icon taken from icon_KBM at its native size.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameOverTooltip : Tooltip
{
    [SerializeField] private Image image_Icon2;

    public override void Show(TooltipData tooltipData)
    {
        base.Show(tooltipData);
        image_Icon2.sprite = tooltipData.icon_KBM;
        image_Icon2.SetNativeSize();
    }
}
