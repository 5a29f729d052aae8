/*
 * Button that opens or closes the settings menu through the referenced SettingsManager.
 */
using UnityEngine;

public class SettingsToggleButton : ButtonClickHandler
{
    [SerializeField] private SettingsManager settingsManager;

    protected override void OnClick()
    {
        settingsManager.ToggleSettings();
    }
}
