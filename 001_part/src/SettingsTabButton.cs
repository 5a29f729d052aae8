/*
 * One settings tab: a click asks SettingsTabs to switch to it, Select shows its content with
 * animations and enables its canvas group, and Deselect reverses this. Awake snaps the entry
 * animations to their start and deselects, so each tab starts hidden.
 */
using UnityEngine;
using NaughtyAttributes;

public class SettingsTabButton : ButtonClickHandler
{
    public GameObject Tab => tab;

    [SerializeField] private GameObject highlight;
    [SerializeField] private GameObject tab;
    [SerializeField] private CanvasGroupManager canvasGroupManager;
    [SerializeField] private SettingsTabs settingsTabs;
    [SerializeField] private AnimationGroup entryAnims;
    [SerializeField] private SimpleAnimation scaleBounceAnim;

    private void Awake()
    {
        entryAnims.GoToStart();
        Deselect();
    }

    protected override void OnClick()
    {
        settingsTabs.SwitchTab(this);
    }

    public void Preselect()
    {
        highlight.SetActive(true);
    }

    public void Select()
    {
        tab.SetActive(true);
        highlight.SetActive(true);
        scaleBounceAnim.AnimateIn();
        entryAnims.AnimateIn();
        canvasGroupManager.Enable();
    }

    public void Deselect()
    {
        // Highlight and input go off at once, but the content hides only when the out animation
        // ends; the whoosh plays on every call, Awake's included.
        entryAnims.AnimateOut(OnAnimatedOut);
        highlight.SetActive(false);
        canvasGroupManager.Disable();

        SoundManager.PlaySingle(SoundManager.Instance.sfx.labelWhooshOut);
    }

    private void OnAnimatedOut()
    {
        tab.SetActive(false);
    }
}
