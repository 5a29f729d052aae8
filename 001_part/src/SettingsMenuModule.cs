/*
 * Settings menu module that prepares and animates its tabs in on Start and deselects the current
 * tab after the base exit.
 */
using UnityEngine;

public class SettingsMenuModule : MenuModule
{
    [SerializeField] private SettingsTabs settingsTabs;

    protected override void Start()
    {
        base.Start();
        settingsTabs.PrepareToAnimateIn();
        settingsTabs.AnimateIn();
    }

    public override void Exit()
    {
        base.Exit();
        settingsTabs.DeselectCurrentTab();
    }
}
