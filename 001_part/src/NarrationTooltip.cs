/*
 * Shows a narration text for a set time and then removes it: SetText animates in and starts the
 * sounds, OnAnimatedIn schedules AnimateOut after timeToDisplayFor seconds, and OnAnimatedOut
 * destroys the whole GameObject.
 */
using UnityEngine;
using TMPro;

public class NarrationTooltip : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Tooltip;
    [SerializeField] private AnimationGroup anims;
    /// <summary>
    /// LeanTween ids of pending delayed calls; -1 means none was scheduled, so Cancel skips it.
    /// </summary>
    private int delayedCallID = -1;
    private int delayedCallSFXID = -1;

    public void SetText(string str, float timeToDisplayFor)
    {
        text_Tooltip.text = str;
        anims.AnimateIn(delegate { OnAnimatedIn(timeToDisplayFor); });
        SoundManager.PlaySingle(SoundManager.Instance.sfx.narrationIn);
        // The unroll sound follows the in sound by 0.7 seconds.
        delayedCallSFXID = LeanTween.delayedCall(0.7f, PlayUnrollSFX).id;
    }

    private void PlayUnrollSFX()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.narrationUnroll);
    }

    private void OnAnimatedIn(float timeToDisplayFor)
    {
        delayedCallID = LeanTween.delayedCall(timeToDisplayFor, AnimateOut).id;
    }

    public void RemoveImmediately()
    {
        Cancel();
        AnimateOut();
    }

    private void AnimateOut()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.narrationOut);
        anims.AnimateOut(OnAnimatedOut);
    }

    private void OnAnimatedOut()
    {
        Destroy(gameObject);
    }

    private void Cancel()
    {
        if (delayedCallID != -1)
        {
            LeanTween.cancel(delayedCallID);
        }

        if (delayedCallSFXID != -1)
        {
            LeanTween.cancel(delayedCallSFXID);
        }
        anims.Cancel();
    }

    private void OnDestroy()
    {
        // Cancelling here keeps pending delayed calls and animations from running against a
        // destroyed object.
        Cancel();
    }
}
