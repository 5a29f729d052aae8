/*
 * On click, sends the stored hint to narration again and plays the hint sound; SetLastHint
 * replaces what is repeated.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepeatHintButton : ButtonClickHandler
{
    string lastHint = "";

    public void SetLastHint(string _lastHint)
    {
        lastHint = _lastHint;
    }

    protected override void OnClick()
    {
        NarrationHandler.AddNarration(lastHint);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.hint);
    }
}
