/*
 * Clicking exits the assigned menu overlay container.
 */
using UnityEngine;
using UnityEngine.Localization;

public class MenuBackButton : ButtonClickHandler
{
    [SerializeField] private MenuOverlayContainer menu;

    protected override void OnClick()
    {
        menu.Exit();
    }
}
