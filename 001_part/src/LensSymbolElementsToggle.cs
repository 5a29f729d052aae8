/*
 * Each click flips a flag, animating the group in on odd clicks and out on even ones.
 */
using UnityEngine;

public class LensSymbolElementsToggle : ButtonClickHandler
{
    [SerializeField] private AnimationGroup anims;
    private bool toggled;

    protected override void OnClick()
    {
        toggled = !toggled;

        if (toggled)
        {
            anims.AnimateIn();
        }
        else
        {
            anims.AnimateOut();
        }
    }
}
