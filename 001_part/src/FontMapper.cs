/*
 * Keeps a TextMeshPro label's font and line spacing in step with the selected locale and the
 * simplified-fonts preference, both looked up in fontMap. UpdateFont runs on enable and again on
 * each locale change or preference toggle, with both subscriptions added in OnEnable and removed
 * in OnDisable.
 */
using Febucci.UI.Core;
using UnityEngine;
using UnityEngine.Localization;

public class FontMapper : MonoBehaviour
{
    [SerializeField]
    private FontMapData fontMap;

    private TMPro.TextMeshProUGUI text;
    private float originalFontSize;
    private float originalLineSpacing;

    private void Awake()
    {
        text = GetComponent<TMPro.TextMeshProUGUI>();
        // Captured in Awake, before the first OnEnable, so entries without their own spacing can
        // restore it.
        originalLineSpacing = text.lineSpacing;
    }

    private void OnEnable()
    {
        UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
        PlayerPrefManager.simplifiedFontsToggledEvent += OnSimplifiedFontsToggled;
        UpdateFont();
    }

    private void OnDisable()
    {
        UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
        PlayerPrefManager.simplifiedFontsToggledEvent -= OnSimplifiedFontsToggled;
    }

    private void OnLocaleChanged(Locale newLocale)
    {
        UpdateFont();
    }

    private void OnSimplifiedFontsToggled(bool isOn)
    {
        UpdateFont();
    }

    private void UpdateFont()
    {
        text.font = fontMap.GetFont(PlayerPrefManager.Instance.playerPrefData.simplifiedFonts, UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale);

        FontDisplayData data = fontMap.GetFontDisplayData(PlayerPrefManager.Instance.playerPrefData.simplifiedFonts, UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale);

        // Spacing is reset when an entry does not set it, or a previous locale's value would stay.
        if (data.setLineSpacing)
        {
            text.lineSpacing = data.lineSpacing;
        }
        else
        {
            text.lineSpacing = originalLineSpacing;
        }
    }
}
