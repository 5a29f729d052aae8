/*
 * One toggle per locale. Switching it on makes its locale current and raises the hint reset event.
 * Once Start has run, it also stops music and ambient sound and reloads the active scene, so texts
 * are rebuilt in the new language.
 */
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LanguageToggle_Mine : MonoBehaviour
{
    public GameEvent OnResetHintButtonEvent;
    public Toggle toggle;
    public TextMeshProUGUI text;
    public NormeRio.Localization.Locale locale;

    private bool initialised;

    void OnEnable()
    {
        toggle.onValueChanged.AddListener(OnToggled);
    }

    void OnDisable()
    {
        toggle.onValueChanged.RemoveListener(OnToggled);
    }

    void OnToggled(bool isOn)
    {
        if (isOn)
        {
            LocalizationService.CurrentLocale = locale;

            OnResetHintButtonEvent.Raise();

            //if it's after the first toggle loading - then reload current scene so language texts are refreshed
            if (initialised)
            {
                SoundManager.Instance.StopAllMusic(2);
                SoundManager.Instance.StopAllAmbient(2);
                LoadingScreen.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }

    void Start()
    {
        //toggle on the current locale
        if ((string)LocalizationService.CurrentLocale == (string)locale)
        {
            Select();
        }

        // Set only after Select, so switching on the toggle for the current locale at startup sets
        // the locale without reloading the scene.
        initialised = true;
    }

    void Select()
    {
        toggle.isOn = true;
    }
}
