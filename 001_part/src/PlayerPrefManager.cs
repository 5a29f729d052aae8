/*
 * Built on first use of Instance, not as a component, so settings load the first time any code
 * asks for it. After that, playerPrefData holds the values for the session. Every Save method
 * updates that field and the stored key together and flushes PlayerPrefs each time. Some settings
 * are also applied when saved: quality and fullscreen directly, and simplified fonts and spider
 * visibility through static events raised for listeners.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

/// <summary>
/// Reads the player's settings from PlayerPrefs once (selecting the saved language again), and
/// writes each change back at once, keyed by PlayerPrefSetting. Bools are stored as 0 or 1.
/// </summary>
public class PlayerPrefManager
{
    private static PlayerPrefManager instance;
    public static PlayerPrefManager Instance => instance ?? (instance = new PlayerPrefManager());

    public static event Action<bool> simplifiedFontsToggledEvent;
    public static event Action<bool> spiderVisibileToggledEvent;

    public PlayerPrefData playerPrefData { get; }

    private PlayerPrefManager()
    {
        // A missing key falls back to a default: volumes 100, sensitivity and acceleration 50, and
        // quality the level currently active. The constructor only reads, so nothing is stored
        // until a setting is changed.
        playerPrefData = new PlayerPrefData
        {
            musicVolume = GetInt(PlayerPrefSetting.MusicVolume, 100),
            sfxVolume = GetInt(PlayerPrefSetting.SfxVolume, 100),
            qualitySetting = GetInt(PlayerPrefSetting.QualitySetting, QualitySettings.GetQualityLevel()),
            simplifiedFonts = GetBool(PlayerPrefSetting.SimplifiedFonts, false),
            spiderVisible = GetBool(PlayerPrefSetting.SpiderVisible, true),
            fullscreen = GetBool(PlayerPrefSetting.Fullscreen, true),
            autoLabelling = GetBool(PlayerPrefSetting.AutoLabel, false),
            zoomSetting = GetInt(PlayerPrefSetting.ZoomSetting, 0),
            controllerSensitivity = GetInt(PlayerPrefSetting.ControllerSensitivity, 50),
            cursorAcceleration = GetInt(PlayerPrefSetting.CursorAcceleration, 50),
            locale = PlayerPrefs.GetString(PlayerPrefSetting.Locale.ToString(), "")
        };

        // The language chosen in an earlier session is selected again.
        if (playerPrefData.locale != "")
        {
            // The stored value is the identifier code written by SaveLocale, turned back into a
            // Locale by LocalizationHandler.
            LocalizationSettings.SelectedLocale = LocalizationHandler.GetLocaleFromString(playerPrefData.locale);
        }
    }

    /// <summary>
    /// Each one-liner assigns the new value inside the call's argument, so the cached data and the
    /// stored key change in one step.
    /// </summary>
    public void SaveMusicVolume(int value) => SetInt(PlayerPrefSetting.MusicVolume, playerPrefData.musicVolume = value);
    public void SaveSfxVolume(int value) => SetInt(PlayerPrefSetting.SfxVolume, playerPrefData.sfxVolume = value);
    public void SaveZoomSetting(int index) => SetInt(PlayerPrefSetting.ZoomSetting, playerPrefData.zoomSetting = index);
    public void SaveControllerSensitivity(int value) => SetInt(PlayerPrefSetting.ControllerSensitivity, playerPrefData.controllerSensitivity = value);
    public void SaveCursorAcceleration(int value) => SetInt(PlayerPrefSetting.CursorAcceleration, playerPrefData.cursorAcceleration = value);
    public void SaveAutoLabelling(bool isOn) => SetBool(PlayerPrefSetting.AutoLabel, playerPrefData.autoLabelling = isOn);

    public void SaveQualitySetting(int index)
    {
        SetInt(PlayerPrefSetting.QualitySetting, playerPrefData.qualitySetting = index);
        // The true argument asks Unity to apply expensive changes, such as anti-aliasing, at once.
        QualitySettings.SetQualityLevel(index, true);
    }

    public void SaveFullscreen(bool isFullscreen)
    {
        SetBool(PlayerPrefSetting.Fullscreen, playerPrefData.fullscreen = isFullscreen);
        // Fullscreen here means a borderless full-screen window, not exclusive mode.
        Screen.fullScreenMode = isFullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
    }

    public void SaveSimplifiedFonts(bool isOn)
    {
        SetBool(PlayerPrefSetting.SimplifiedFonts, playerPrefData.simplifiedFonts = isOn);
        // The event fires after the save, so listeners that read playerPrefData already see the
        // new value.
        simplifiedFontsToggledEvent?.Invoke(isOn);
    }

    public void SaveSpiderVisible(bool isOn)
    {
        SetBool(PlayerPrefSetting.SpiderVisible, playerPrefData.spiderVisible = isOn);
        spiderVisibileToggledEvent?.Invoke(isOn);
    }

    public void SaveLocale(Locale locale)
    {
        // This does not change the selected locale; the constructor selects the stored one again
        // in a later session.
        playerPrefData.locale = locale.Identifier.Code;
        PlayerPrefs.SetString(PlayerPrefSetting.Locale.ToString(), playerPrefData.locale);
        PlayerPrefs.Save();
    }

    private static int GetInt(PlayerPrefSetting key, int defaultValue) => PlayerPrefs.GetInt(key.ToString(), defaultValue);
    /// <summary>
    /// Only a stored 1 reads as true; any other stored number reads as false.
    /// </summary>
    private static bool GetBool(PlayerPrefSetting key, bool defaultValue) => PlayerPrefs.GetInt(key.ToString(), defaultValue ? 1 : 0) == 1;

    private static void SetInt(PlayerPrefSetting key, int value)
    {
        PlayerPrefs.SetInt(key.ToString(), value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Bools go through SetInt as 1 or 0, so they are flushed at once too.
    /// </summary>
    private static void SetBool(PlayerPrefSetting key, bool value) => SetInt(key, value ? 1 : 0);
}
