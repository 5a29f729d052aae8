/*
 * Plays a one-shot paw-swipe sequence. DoAnim shows the object and slides it in. The Spine swipe
 * then plays, and 0.7 s into it the stored callback runs. When the swipe completes, the object
 * slides out and hides again.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class JupitersPawAnimator : MonoBehaviour
{
    [SerializeField] private SkeletonGraphic skeletonGraphic;

    [SerializeField] private SimpleAnimation anim_MoveInOut;
    [SpineAnimation] [SerializeField] private string anim_PawSwipe;

    /// <summary>
    /// Callback saved by DoAnim; a second call before MidSwipe replaces it.
    /// </summary>
    private Action action_AfterAnimatingIn;
    
    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void DoAnim(Action action_Reroll)
    {
        action_AfterAnimatingIn = action_Reroll;
        gameObject.SetActive(true);
        anim_MoveInOut.AnimateIn(OnAnimatedIn);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.jupiterEnter);
    }

    void OnAnimatedIn()
    {
        LeanTween.delayedCall(.7f,MidSwipe);
        var entry = skeletonGraphic.AnimationState.SetAnimation(0, anim_PawSwipe, false);
        // Zero mix starts the swipe immediately instead of blending from the previous pose.
        entry.MixDuration = 0;
        entry.Complete += AnimateOut;
    }
    
    /// <summary>
    /// Peak of the swiping animation
    /// </summary>
    private void MidSwipe()
    {
        action_AfterAnimatingIn?.Invoke();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.jupiterRoll);
    }

    void AnimateOut(TrackEntry anim)
    {
        // Detaching the handler keeps this track entry from re-triggering the slide-out.
        anim.Complete -= AnimateOut;
        anim_MoveInOut.AnimateOut(OnAnimatedOut);
    }
    
    void OnAnimatedOut()
    {
        gameObject.SetActive(false);
    }

}
