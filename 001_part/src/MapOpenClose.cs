/*
 * A map-specific open/close animator. Clicks are ignored while in Explore mode. Opening plays its
 * sound only when canOpen is set and the map is not already open.
 */
using UnityEngine;

public class MapOpenClose : OpenCloseAnimator
{
    protected override void OnClicked()
    {
        if (ModeTracker.ModeIs(Mode.Explore))
            return;

        base.OnClicked();
    }

    public override void Open()
    {
        if (!canOpen)
            return;

        if (!isOpen)
        {
            base.Open();
            SoundManager.PlaySingle(SoundManager.Instance.sfx.mapOpen, 1f, false);
        }
    }

    public override void Close(System.Action onComplete = null, bool ignorePreCloseAnims = false, bool ignoreCloseAnims = false)
    {
        // The close sound plays only for an open map, but the base Close is always called with the
        // caller's arguments and callback.
        if (isOpen)
            SoundManager.PlaySingle(SoundManager.Instance.sfx.mapClose, 1f, false);

        base.Close(onComplete, ignorePreCloseAnims, ignoreCloseAnims);
    }
}
