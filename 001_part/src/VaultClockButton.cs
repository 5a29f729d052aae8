/*
 * A toggle button that flips its on/off state on each click, plays its press animation forward or
 * backward, and plays the same press sound, pitched lower when switching off.
 */
using UnityEngine;
using UnityEngine.UI;

public class VaultClockButton : ButtonClickHandler
{
    [SerializeField] private SimpleAnimation anim_ButtonPress;

    public bool isOn { get; private set; }
    
    /// <summary>
    /// Sets the state silently by jumping the animation to its end or start, so the initial state
    /// shows at once without tweening.
    /// </summary>
    public void Init (bool _isOn)
    {
        isOn = _isOn;
        if (isOn)
        {
            anim_ButtonPress.GoToEnd();
        }
        else
        {
            anim_ButtonPress.GoToStart();
        }
    }

    protected override void OnClick()
    {
        isOn = !isOn;
        if (isOn)
        {
            anim_ButtonPress.AnimateIn();
            SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.vaultButtonPress, 1f, 1f);
        }
        else
        {
            anim_ButtonPress.AnimateOut();
            SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.vaultButtonPress, 1f, 0.8f);
        }
    }
}
