/*
 * Cycling setting button: each click bounces, advances to the next option with wrap-around and
 * plays a toggle sound. One index picks both a display and an option, so both arrays must cover
 * every index in use; UpdateDisplay highlights that display, sets the subtitle and raises
 * switchedEvent.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;

public class MultiToggleSettingHandler : ButtonClickHandler
{
    public delegate void SwitchedEvent(int index);
    public event SwitchedEvent switchedEvent;
    [SerializeField] private TextMeshProUGUI text_Subtitle;
    [SerializeField] private MultiToggleDisplay[] displays;
    [SerializeField] private InputDependentString[] options;
    [SerializeField] private SimpleAnimation bounceAnim;
    private int currentOptionIndex;

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.onControlsChanged += OnControlsChanged;
        UpdateDisplay();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.onControlsChanged -= OnControlsChanged;
    }

    /// <summary>
    /// No range check is made, and switchedEvent is raised here too, not only on clicks.
    /// </summary>
    public void SetIndex(int index)
    {
        currentOptionIndex = index;
        UpdateDisplay();
    }

    /// <summary>
    /// Refreshes only the subtitle, so a controls change raises no switchedEvent.
    /// </summary>
    private void OnControlsChanged(PlayerInput input)
    {
        UpdateString();
    }

    private void IncrementSelection()
    {
        displays[currentOptionIndex].Deselect();
        currentOptionIndex++;
        // With three options, index 2 advances to 3 and wraps to 0.
        if (currentOptionIndex >= options.Length)
        {
            currentOptionIndex = 0;
        }
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        for (int i = 0; i < displays.Length; i++)
        {
            displays[i].Deselect();
        }
        displays[currentOptionIndex].Select();
        UpdateString();
        switchedEvent?.Invoke(currentOptionIndex);
    }

    private void UpdateString()
    {
        text_Subtitle.text = options[currentOptionIndex].GetString();
    }

    protected override void OnClick()
    {
        bounceAnim.AnimateIn();
        IncrementSelection();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.settingToggle);
    }
}
