/*
 * Clicking opens a quit confirmation overlay with a localized title and subtitle and disables the
 * optional containing canvas. It also autosaves if the current save has seen the intro. Yes quits
 * the application. On Yes or on overlay exit, both dialog subscriptions are removed.
 */
using UnityEngine;
using UnityEngine.Localization;

public class ExitGameButton : ButtonClickHandler
{
    [SerializeField] private LocalizedString areYouSureTitle;
    [SerializeField] private MenuOverlayContainerPrefabReference prefabReference_MenuOverlay;
    [SerializeField] private AreYouSure prefab_AreYouSure;
    [SerializeField] private CanvasGroupManager optionalContainer;
    [SerializeField] private LocalizedString subtitleText;

    private MenuOverlayContainer menuOverlay;
    private AreYouSure areYouSure;

    protected override void OnClick()
    {
        menuOverlay = Instantiate(prefabReference_MenuOverlay.prefab_MenuOverlay);
        areYouSure = menuOverlay.LoadModule(prefab_AreYouSure, areYouSureTitle, 1800f) as AreYouSure;
        areYouSure.SetSubtitle(LocalizationHandler.GetLocalizedString(subtitleText));

        areYouSure.onYes += OnQuit;
        menuOverlay.onExit += OnCancelQuit;

        DisableContainingCanvas();

        // The autosave runs when the dialog opens, before the player answers, so it is written
        // even if they cancel.
        if(PlayerData.currentSave.hasSeenIntro)
        {
            PlayerData.Autosave();
        }
    }

    private void DisableContainingCanvas()
    {
        // With no container assigned, nothing is disabled.
        if(optionalContainer == null)
        {
            return;
        }

        optionalContainer.DisableUntilFurtherNotice();
    }

    private void RemoveListeners()
    {
        areYouSure.onYes -= OnQuit;
        menuOverlay.onExit -= OnCancelQuit;
    }

    private void OnQuit()
    {
        RemoveListeners();
        Application.Quit();
    }

    private void OnCancelQuit()
    {
        RemoveListeners();
    }
}
