/*
 * Binds the gameplay settings controls to saved player preferences: Awake loads the stored values
 * into the controls, and while enabled each change from a control is saved straight back through
 * PlayerPrefManager.
 */
using UnityEngine;

public class SettingsMenuGameplay : MonoBehaviour
{
    public ToggleSettingHandler autoLabelling;
    public MultiToggleSettingHandler zoomSetting;
    public SliderSettingHandler controllerSensitivity;
    public SliderSettingHandler cursorAcceleration;

    private void Awake()
    {
        // Awake runs before OnEnable subscribes the save handlers, so loading the stored values
        // here does not write them back.
        autoLabelling.SetToggle(PlayerPrefManager.Instance.playerPrefData.autoLabelling);
        zoomSetting.SetIndex(PlayerPrefManager.Instance.playerPrefData.zoomSetting);
        controllerSensitivity.SetValue(PlayerPrefManager.Instance.playerPrefData.controllerSensitivity);
        cursorAcceleration.SetValue(PlayerPrefManager.Instance.playerPrefData.cursorAcceleration);
    }

    private void OnEnable()
    {
        autoLabelling.toggledEvent += OnToggledAutoLabelling;
        zoomSetting.switchedEvent += OnSwitchedZoomSetting;
        controllerSensitivity.changedEvent += OnControllerSensitivityChanged;
        cursorAcceleration.changedEvent += OnCursorAccelerationChanged;
    }

    /// <summary>
    /// Unsubscribing here means a disabled menu stops saving.
    /// </summary>
    private void OnDisable()
    {
        autoLabelling.toggledEvent -= OnToggledAutoLabelling;
        zoomSetting.switchedEvent -= OnSwitchedZoomSetting;
        controllerSensitivity.changedEvent -= OnControllerSensitivityChanged;
        cursorAcceleration.changedEvent -= OnCursorAccelerationChanged;
    }

    private void OnToggledAutoLabelling(bool isOn)
    {
        PlayerPrefManager.Instance.SaveAutoLabelling(isOn);
    }

    private void OnSwitchedZoomSetting(int index)
    {
        PlayerPrefManager.Instance.SaveZoomSetting(index);
    }

    /// <summary>
    /// Slider values arrive as ints and are stored unchanged.
    /// </summary>
    private void OnControllerSensitivityChanged(int value)
    {
        PlayerPrefManager.Instance.SaveControllerSensitivity(value);
    }

    private void OnCursorAccelerationChanged(int value)
    {
        PlayerPrefManager.Instance.SaveCursorAcceleration(value);
    }
}
