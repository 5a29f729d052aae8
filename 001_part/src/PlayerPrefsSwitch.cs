/// <summary>
/// Holds one shared set of player preferences (volumes, labeling, text, zoom, locale). It is
/// created with defaults on first access, and Load can replace the whole set at once.
/// </summary>
[System.Serializable]
public class PlayerPrefsSwitch {

    private static PlayerPrefsSwitch _instance;
    public static PlayerPrefsSwitch instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new PlayerPrefsSwitch();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Stores the given object as is; passing null makes the next access to instance create fresh
    /// defaults.
    /// </summary>
    public static void Load(PlayerPrefsSwitch data)
    {
        _instance = data;
    }

    public int MusicVol = 100;
    public int SFXVol = 100;

    public bool AutoLabel = false;
    public bool SimplifiedText = false;
    public int ZoomSetting = 0;

    public NormeRio.Localization.Locale Locale = NormeRio.Localization.Locale.en;

  
}
