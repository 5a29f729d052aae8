/*
 * Binds the visual settings controls to preferences: quality, simplified fonts and the spider
 * toggle load from saved data in Awake, while the windowed toggle reads the current screen mode
 * each time the menu is enabled. Changes made while enabled are saved.
 */
using UnityEngine;

public class SettingsMenuVisuals : MonoBehaviour
{
    public MultiToggleSettingHandler qualitySetting;
    public ToggleSettingHandler simplifiedFonts;
    public ToggleSettingHandler arachnophobia;
    public ToggleSettingHandler windowedMode;

    private void Awake()
    {
        qualitySetting.SetIndex(PlayerPrefManager.Instance.playerPrefData.qualitySetting);
        simplifiedFonts.SetToggle(PlayerPrefManager.Instance.playerPrefData.simplifiedFonts);
        arachnophobia.SetToggle(PlayerPrefManager.Instance.playerPrefData.spiderVisible);
    }

    private void OnEnable()
    {
        // Set before the handlers subscribe, so mirroring the real screen mode does not save it.
        windowedMode.SetToggle(Screen.fullScreenMode == FullScreenMode.Windowed);
        qualitySetting.switchedEvent += OnSwitchedQualitySetting;
        simplifiedFonts.toggledEvent += OnToggledSimplifiedFonts;
        arachnophobia.toggledEvent += OnToggledArachnophobia;
        windowedMode.toggledEvent += OnToggledWindowedMode;
    }

    private void OnDisable()
    {
        qualitySetting.switchedEvent -= OnSwitchedQualitySetting;
        simplifiedFonts.toggledEvent -= OnToggledSimplifiedFonts;
        arachnophobia.toggledEvent -= OnToggledArachnophobia;
        windowedMode.toggledEvent -= OnToggledWindowedMode;
    }
    
    private void OnSwitchedQualitySetting(int index)
    {
        PlayerPrefManager.Instance.SaveQualitySetting(index);
    }

    private void OnToggledSimplifiedFonts(bool isOn)
    {
        PlayerPrefManager.Instance.SaveSimplifiedFonts(isOn);
    }

    private void OnToggledArachnophobia(bool isOn)
    {
        PlayerPrefManager.Instance.SaveSpiderVisible(isOn);
    }

    private void OnToggledWindowedMode(bool isOn)
    {
        // The toggle means windowed and the saved value means fullscreen, so switching it on saves
        // false.
        PlayerPrefManager.Instance.SaveFullscreen(!isOn);
    }
}
