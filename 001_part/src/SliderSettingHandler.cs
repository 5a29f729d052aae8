/*
 * Keeps a slider and a text label in step, showing the slider's value as a whole number with an
 * optional percent sign and raising an integer event on user changes; the listener is attached
 * only while enabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SliderSettingHandler : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private TextMeshProUGUI text_Display;

    public delegate void ChangedEvent(int value);
    public event ChangedEvent changedEvent;

    [SerializeField]
    private bool isPercent = true;

    private void OnEnable()
    {
        slider.onValueChanged.AddListener(OnValueChanged);
    }
    private void OnDisable()
    {
        slider.onValueChanged.RemoveListener(OnValueChanged);
    }

    public void SetValue(int value)
    {
        slider.value = value;
        // Refreshes the label even while disabled, when no listener runs.
        UpdateVisuals(value);
    }

    void OnValueChanged(float value)
    {
        // The cast truncates, so 42.7 shows as "42%".
        UpdateVisuals((int)value);
        changedEvent?.Invoke((int)value);
    }

    void UpdateVisuals(int value)
    {
        text_Display.text = value.ToString() + (isPercent ? "%" : "");
    }
}
