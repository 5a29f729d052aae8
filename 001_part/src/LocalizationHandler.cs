/*
 * Static helpers for localization. The two string lookups catch any exception from the lookup and
 * return a fallback instead: a visible error message, or an empty string. The locale lookup
 * matches an identifier code exactly.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class LocalizationHandler : MonoBehaviour
{
    public static string GetLocalizedString(LocalizedString localizedString)
    {
        string stringIfNotFound = "ERROR: Localized text not found.";

        try
        {
            return localizedString.GetLocalizedString();
        }
        catch
        {
            return stringIfNotFound;
        }
    }

    /// <summary>
    /// Suited to optional text, because a failed lookup yields an empty string rather than an error
    /// message.
    /// </summary>
    public static string GetLocalizedStringWhichIsAllowedToBeEmpty(LocalizedString localizedString)
    {
        string stringIfNotFound = "";

        try
        {
            return localizedString.GetLocalizedString();
        }
        catch
        {
            return stringIfNotFound;
        }
    }

    public static Locale GetLocaleFromString(string localeCode)
    {
        foreach (var locale in LocalizationSettings.AvailableLocales.Locales)
            if (locale.Identifier.Code == localeCode)
                return locale;

        // An unmatched code, including null, falls back to the project's default locale.
        return LocalizationSettings.ProjectLocale;
    }
}
