/// <summary>
/// The saved settings as read from PlayerPrefs; volumes and the two cursor settings are percentages.
/// </summary>
[System.Serializable]
public class PlayerPrefData
{
    public int musicVolume;
    public int sfxVolume;
    public int qualitySetting;
    public bool simplifiedFonts;
    public bool spiderVisible;
    public bool fullscreen;
    public bool autoLabelling;
    public int zoomSetting;
    public int controllerSensitivity;
    public int cursorAcceleration;
    public string locale;
}
