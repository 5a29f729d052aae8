/*
 * Clicking spawns a new menu overlay and loads the credits module into it, with the localized
 * credits title and a top bar width of 1800.
 */
using UnityEngine;
using UnityEngine.Localization;

public class CreditsButton : ButtonClickHandler
{
    [SerializeField] private LocalizedString creditsTitle;
    [SerializeField] private MenuOverlayContainer prefab_MenuOverlay;
    [SerializeField] private CreditsMenuModule prefab_Credits;

    protected override void OnClick()
    {
        MenuOverlayContainer container = Instantiate(prefab_MenuOverlay);
        container.LoadModule(prefab_Credits, creditsTitle, 1800f);
    }
}
