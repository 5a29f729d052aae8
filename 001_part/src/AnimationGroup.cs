/*
 * Treats a list of animatable objects as one. Animating in or out hands the whole list to
 * SimpleAnimation's group helpers, which call onComplete once the last member finishes. Cancel,
 * GoToStart and GoToEnd are applied to each member in array order.
 */
using UnityEngine;

public class AnimationGroup : AnimatableObject
{
    [SerializeField] private AnimatableObject[] anims;

    public override void AnimateIn(System.Action onComplete = null, bool log = false)
    {
        SimpleAnimation.AnimateGroupIn(anims, onComplete, log);
    }

    public override void AnimateOut(System.Action onComplete = null, bool log = false)
    {
        SimpleAnimation.AnimateGroupOut(anims, onComplete, log);
    }

    public override void Cancel()
    {
        for(int i = 0; i < anims.Length; i++)
        {
            anims[i].Cancel();
        }
    }

    public override void GoToStart()
    {
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].GoToStart();
        }
    }

    public override void GoToEnd()
    {
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].GoToEnd();
        }
    }
}
