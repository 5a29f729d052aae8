/// <summary>
/// The keys of the saved settings in PlayerPrefs (each member's name is its key).
/// </summary>
public enum PlayerPrefSetting
{
    MusicVolume,
    SfxVolume,
    QualitySetting,
    SimplifiedFonts,
    SpiderVisible,
    Fullscreen,
    AutoLabel,
    ZoomSetting,
    ControllerSensitivity,
    CursorAcceleration,
    Locale
}
