using UnityEngine;

/// <summary>
/// Game-wide values: the save version, the older pointer and settings state, and the button cursor
/// texture of the scene's instance.
/// </summary>
public class GlobalReferences : MonoBehaviour
{
    public const int version = 1;
    /// <summary>
    /// Saves older than this are not loaded.
    /// </summary>
    public const int minSaveVersion = 1;

    public static GlobalReferences Instance { get; private set; }
    public static MouseMode mouseMode;
    public static bool settingsAreEnabled;

    public Texture2D buttonCursor;

    static GlobalReferences()
    {
        SettingsManager.onEnterSettings += () => settingsAreEnabled = true;
        SettingsManager.onExitSettings += () => settingsAreEnabled = false;
    }

    private void Awake()
    {
        Instance = this;
    }
}
