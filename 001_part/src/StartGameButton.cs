/*
 * When PlayerData reports no save, the click plays the screen transition out and then loads the
 * intro scene. Otherwise it opens a menu overlay holding the load game module under the localized
 * load game title.
 */
using UnityEngine;
using UnityEngine.Localization;

public class StartGameButton : ButtonClickHandler
{
    [SerializeField] private ScreenTransition screenTransition;

    [Header("Localization")]
    [SerializeField] private LocalizedString loadGameTitle;

    [Header("UI Module References")]
    [SerializeField] private MenuOverlayContainer prefab_MenuOverlay;
    [SerializeField] private LoadGameMenuModule prefab_LoadGame;

    protected override void OnClick()
    {
        if(!PlayerData.SaveExists())
        {
            // Returning here keeps the load overlay from opening while the transition plays.
            LoadIntroScene();
            return;            
        }

        MenuOverlayContainer overlayContainer = Instantiate(prefab_MenuOverlay);
        overlayContainer.LoadModule(prefab_LoadGame, loadGameTitle, 1800f);
    }

    private void LoadIntroScene()
    {
        screenTransition.AnimateOut(OnAnimatedOut);
    }

    private void OnAnimatedOut()
    {
        LoadingScreen.LoadScene("Scene_Intro");
    }
}
