/*
 * Language button tied to one Locale. A click makes that locale the selected one, stores it
 * through PlayerPrefManager and reloads the active scene so it is rebuilt in the new language. In
 * the main, end-of-day and game-over scenes the game is autosaved first, and all tweens, music,
 * ambience and the hover cursor are stopped before the reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Localization.Settings;

public class ChooseLanguageButton : ButtonClickHandler
{
    [SerializeField]
    private GameObject selected;
    [SerializeField]
    private UnityEngine.Localization.Locale locale;

    private void Start()
    {
        UpdateVisuals();
    }

    protected override void OnClick()
    {
        // Clicking the language already in use returns early, so nothing is saved or reloaded.
        if (LocalizationSettings.SelectedLocale == locale)
        {
            return;
        }

        LocalizationSettings.SelectedLocale = locale;
        PlayerPrefManager.Instance.SaveLocale(locale);
        string curScene = SceneManager.GetActiveScene().name;
        if(curScene == "Scene_Main" || curScene == "Scene_EndOfDay" || curScene == "Scene_GameOver")
        {
            PlayerData.Autosave();
        }

        LeanTween.cancelAll();
        SoundManager.StopAllMusic(0f);
        SoundManager.StopAllAmbient(0f);
        CursorManager.ExitMouseOverCursor();
        
        LoadingScreen.LoadScene(curScene);

        UpdateVisuals();
    }

    public void UpdateVisuals()
    {
        // The selected marker shows only on the button whose locale is the current one.
        selected.SetActive(LocalizationSettings.SelectedLocale == locale);
    }
}
