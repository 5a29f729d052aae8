/*
 * Wraps a Toggle for a setting: shows localized on or off text in upper case, and on each value
 * change bounces, raises toggledEvent with the new state and plays the toggle sound.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class ToggleSettingHandler : MonoBehaviour
{
    public delegate void ToggledEvent(bool isOn);
    public event ToggledEvent toggledEvent;
    
    [SerializeField] private Toggle toggle;
    [SerializeField] private TextMeshProUGUI text_Display;
    [SerializeField] private LocalizedString string_On;
    [SerializeField] private LocalizedString string_Off;
    [SerializeField] private SimpleAnimation bounceAnim;

    private void Awake()
    {
        // Sets the initial text without the bounce, event and sound that OnToggled adds.
        UpdateVisuals(toggle.isOn);
    }

    private void OnEnable()
    {
        toggle.onValueChanged.AddListener(OnToggled);
    }

    private void OnDisable()
    {
        toggle.onValueChanged.RemoveListener(OnToggled);
    }

    public void SetToggle(bool isOn)
    {
        // Reaches OnToggled only through the Toggle's onValueChanged, raised when the value
        // changes, and only while this component is enabled and listening.
        toggle.isOn = isOn;
    }

    private void OnToggled(bool isOn)
    {
        UpdateVisuals(isOn);
        bounceAnim.AnimateIn();
        toggledEvent?.Invoke(isOn);
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.settingToggle);
    }

    private void UpdateVisuals(bool isOn)
    {
        text_Display.text = LocalizationHandler.GetLocalizedString(isOn ? string_On : string_Off).ToUpper();
    }
}
