using UnityEngine;

/// <summary>
/// The settings tabs: exactly one tab is selected at a time. Serves both the tab buttons of the
/// settings menu and the older text tab selectors, which are coloured by selection.
/// </summary>
public class SettingsTabs : MonoBehaviour
{
    [SerializeField] private Color selectedColour = Color.white;
    public Color unselectedColour = Color.gray;

    [SerializeField] private SettingsTabButton[] tabButtons;
    [SerializeField] private AnimationGroup entryAnims;

    private SettingsTabButton currentTab;
    private TabSelector currentSelector;

    /// <summary>
    /// The first tab is highlighted before the menu animates in.
    /// </summary>
    public void PrepareToAnimateIn()
    {
        entryAnims.GoToStart();
        if (tabButtons.Length > 0)
            tabButtons[0].Preselect();
    }

    public void AnimateIn()
    {
        entryAnims.AnimateIn();
        if (currentTab == null && tabButtons.Length > 0)
            SwitchTab(tabButtons[0]);
    }

    public void SwitchTab(SettingsTabButton tab)
    {
        if (tab == currentTab)
            return;

        if (currentTab != null)
            currentTab.Deselect();

        currentTab = tab;
        currentTab.Select();
    }

    public void SwitchTab(TabSelector selector)
    {
        if (selector == currentSelector)
            return;

        if (currentSelector != null)
        {
            currentSelector.tab.SetActive(false);
            currentSelector.text.color = unselectedColour;
        }

        currentSelector = selector;
        currentSelector.tab.SetActive(true);
        currentSelector.text.color = selectedColour;
    }

    public void DeselectCurrentTab()
    {
        if (currentTab != null)
        {
            currentTab.Deselect();
            currentTab = null;
        }
    }
}
