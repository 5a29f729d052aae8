/*
 * A settings tab button. A click, or selecting it by navigation, asks settingsTabs to switch to
 * this tab. Awake starts the tab hidden with the unselected text colour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class TabSelector : MonoBehaviour, ISelectHandler
{
    public GameObject tab;
    public Button tabButton;
    public TextMeshProUGUI text;

    public SettingsTabs settingsTabs;
    public SettingsOverlay settingsOverlay;

    private void OnEnable()
    {
        tabButton.onClick.AddListener(OnClickTabButton);
    }

    private void OnDisable()
    {
        tabButton.onClick.RemoveListener(OnClickTabButton);
    }

    private void Awake()
    {
        tab.SetActive(false);
        text.color = settingsTabs.unselectedColour;
    }

    void OnClickTabButton()
    {
        settingsTabs.SwitchTab(this);
    }

    /// <summary>
    /// Selection alone, such as moving onto it with a gamepad, switches the tab the same way a
    /// click does.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        settingsTabs.SwitchTab(this);
    }
}
