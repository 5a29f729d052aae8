/*
 * Plays the entry animation once on track 0, then, when it completes, unsubscribes and switches
 * track 0 to the looping key animation.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class EtherealKeyAnimationHandler : ItemAnimationHandler
{
    [SerializeField] [SpineAnimation] string entryAnim;
    [SerializeField] [SpineAnimation] string keyLoopAnim;

    public void AnimateIn()
    {
        skeletonGraphic.AnimationState.SetAnimation(0, entryAnim, false).Complete += OnEntered;
    }

    void OnEntered(TrackEntry trackEntry)
    {
        trackEntry.Complete -= OnEntered;
        
        skeletonGraphic.AnimationState.SetAnimation(0, keyLoopAnim, true);
    }
}
