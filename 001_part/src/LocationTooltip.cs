/*
 * A tooltip that resets its animation group on every enable. It shows given text by animating in
 * and hides by animating out.
 */
using UnityEngine;
using TMPro;

public class LocationTooltip : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Tooltip;
    [SerializeField] private AnimationGroup anims;

    private void OnEnable()
    {
        anims.GoToStart();
    }

    public void Show(string text)
    {
        text_Tooltip.text = text;

        anims.AnimateIn(null);
    }

    public void Hide()
    {
        anims.AnimateOut(null);
    }
}
