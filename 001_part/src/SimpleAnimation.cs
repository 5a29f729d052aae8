/*
 * Shared tween logic for simple LeanTween-driven animations, plus helpers that run groups of them
 * together. A subclass builds a tween and passes it to the protected AnimateIn or AnimateOut.
 * These load settings, cancel the previous tween, record the new id, and attach ease, delay,
 * looping and completion handling. Settings come from the inspector fields, or from an
 * AnimationData asset once it is loaded. AnimationTracker counts a group down so that one callback
 * fires when the last member finishes.
 */
using UnityEngine;
using NaughtyAttributes;
using UnityEngine.Rendering;
using UnityEngine.UI;
using TMPro;
using JetBrains.Annotations;
using Spine.Unity;
using System;

[System.Serializable]
public class CatPurrAnim
{
    [SpineAnimation] public string anim_LiftHeadPurr;
    [SpineAnimation] public string anim_LiftHeadPurr_Eyes;
}

/// <summary>
/// Counts outstanding animations down from a starting total and invokes onComplete only when the
/// count reaches exactly zero, so each member must report once.
/// </summary>
public class AnimationTracker
{
    public int runningAnimations;
    private System.Action onComplete;

    public AnimationTracker(int total, System.Action onComplete)
    {
        this.runningAnimations = total;
        this.onComplete = onComplete;
    }

    public void OnAnimationComplete(string animName, bool log)
    {
        if(log)
            Debug.Log("OnAnimationComplete " + animName);
        runningAnimations--;
        if (runningAnimations == 0)
            onComplete?.Invoke();
    }

}

public abstract class SimpleAnimation : AnimatableObject
{
    /// <summary>
    /// These fields appear in the inspector only when the subclass has no animation data asset;
    /// with an asset, ReadAnimationData overwrites them.
    /// </summary>
    [ShowIf("HasNoAnimationData"), SerializeField] protected float timeIn = 1;
    [ShowIf("HasNoAnimationData"), SerializeField] protected float timeOut = 1;
    [ShowIf("HasNoAnimationData"), SerializeField] private float delayIn;
    [ShowIf("HasNoAnimationData"), SerializeField] private float delayOut;
    [ShowIf("HasNoAnimationData"), SerializeField] private bool loop;
    [ShowIf("HasNoAnimationData"), SerializeField] private LeanTweenType easeIn = LeanTweenType.easeOutCubic;
    [ShowIf("HasNoAnimationData"), SerializeField] private LeanTweenType easeOut = LeanTweenType.easeInCubic;
    [ShowIf("HasNoAnimationData"), SerializeField] private bool animateOnEnable;
    [ShowIf("HasNoAnimationData"), SerializeField] private bool disableAfterAnimating;
    [ShowIf("HasNoAnimationData"), SerializeField] private bool destroyAfterAnimating;
    [ShowIf("HasNoAnimationData"), SerializeField] private bool animateOutAfterAnimateIn;
    [ShowIf("HasNoAnimationData"), SerializeField] protected bool alwaysResetToStart = true;
    [ShowIf("HasNoAnimationData"), SerializeField] protected bool alwaysResetToStartOnExit = false;

    /// <summary>
    /// -1 means no tween has been started, so Cancel skips LeanTween.
    /// </summary>
    private int tweenId = -1;
    private bool dataHasBeenInitialised;

    public abstract bool HasNoAnimationData();
    protected abstract void ReadAnimationData();

    private void OnEnable()
    {
        // The asset settings load once, before animateOnEnable is read, so an asset can switch
        // automatic playing on.
        if (!dataHasBeenInitialised)
            ReadAnimationData();

        if (animateOnEnable && !isAnimating)
            AnimateIn();
    }

    /// <summary>
    /// Copies the shared settings from the asset and marks the data as loaded, so later calls skip
    /// the reload.
    /// </summary>
    protected void ReadAnimationData(AnimationData animationData)
    {
        timeIn = animationData.timeIn;
        timeOut = animationData.timeOut;
        delayIn = animationData.delayIn;
        delayOut = animationData.delayOut;
        loop = animationData.loop;
        easeIn = animationData.easeIn;
        easeOut = animationData.easeOut;
        animateOnEnable = animationData.animateOnEnable;
        disableAfterAnimating = animationData.disableAfterAnimating;
        destroyAfterAnimating = animationData.destroyAfterAnimating;
        animateOutAfterAnimateIn = animationData.animateOutAfterAnimateIn;
        alwaysResetToStart = animationData.alwaysResetToStart;
        alwaysResetToStartOnExit = animationData.alwaysResetToStartOnExit;
        dataHasBeenInitialised = true;
    }

    public void SetTimeIn(float time)
    {
        timeIn = time;
    }

    public void AnimateInNoComplete()
    {
        AnimateIn();
    }

    /// <summary>
    /// Stops the animations on the object and its children and puts each back at its start, so it
    /// animates in from the start next time.
    /// </summary>
    public static void DisableScaleDown(GameObject obj)
    {
        // The true argument includes inactive children, so hidden animations are reset too.
        foreach (SimpleAnimation anim in obj.GetComponentsInChildren<SimpleAnimation>(true))
        {
            anim.Cancel();
            anim.GoToStart();
        }
    }

    public static void AnimateGroupIn(AnimatableObject[] anims, Action onComplete = null, bool log = false)
    {
        // Active members animate and report back through their completion callback; inactive ones
        // jump straight to the end state and count as finished at once.
        AnimateGroup(anims, (anim, OnAnimated) =>
        {
            anim.AnimateIn(OnAnimated);
        }, (anim) =>
        {
            anim.GoToEnd();
        }, onComplete, log);
    }

    public static void AnimateGroupOut(AnimatableObject[] anims, Action onComplete = null, bool log = false)
    {
        AnimateGroup(anims, (anim, OnAnimated) =>
        {
            anim.AnimateOut(OnAnimated);
        }, (anim) =>
        {
            anim.GoToStart();
        }, onComplete, log);
    }

    private static void AnimateGroup(AnimatableObject[] anims, Action<AnimatableObject, Action> AnimateAction, Action<AnimatableObject> InstantAnimateAction, Action onComplete = null, bool log = false)
    {
        if(log) Debug.Log("_________________________________ANIMATE GROUP________________________________");
        // Three members, one null and two active, start the count at 3. The null member drops it
        // to 2, and onComplete fires when both tweens have finished.
        AnimationTracker animationTracker = new AnimationTracker(anims.Length, onComplete);

        // An empty array never decrements the tracker, so onComplete is called directly here.
        if (animationTracker.runningAnimations == 0)
        {
            if (onComplete != null)
                onComplete.Invoke();
        }
        else
        {
            for (int i = 0; i < anims.Length; i++)
            {
                if (anims[i] == null)
                {
                    animationTracker.OnAnimationComplete("NULL", log);
                    continue;
                }
                if (anims[i].gameObject.activeInHierarchy)
                {
                    if (log) Debug.Log("Animate: " + anims[i].name);
                    // The element is copied into a local because the lambda runs later, when i has
                    // moved on; the log then names the right member.
                    AnimatableObject anim = anims[i];
                    AnimateAction(anims[i], () =>
                    {
                        animationTracker.OnAnimationComplete(anim.name, log);
                    });
                }
                else
                {
                    if (log) Debug.Log("Animate, but object is currently inactive: " + anims[i].name);
                    InstantAnimateAction(anims[i]);
                    animationTracker.OnAnimationComplete(anims[i].name, log);
                }
            }
        }
    }

    protected LTDescr AnimateIn(LTDescr tween, Action onComplete)
    {
        if (!dataHasBeenInitialised)
            ReadAnimationData();

        // Cancelling first stops this component's previous tween; tweenId holds only one id, so an
        // older tween left running could not be cancelled later.
        Cancel();
        tweenId = tween.id;

        isAnimating = true;

        if (loop)
        {
            // Sprite-sheet animations loop by restarting from the start each cycle; the others
            // ping-pong back and forth.
            if (this is SimpleAnimationSpriteSheet)
                return tween.setEase(easeIn).setDelay(delayIn).setLoopClamp().setOnComplete(() => OnAnimationInComplete(onComplete));
            else
                return tween.setEase(easeIn).setDelay(delayIn).setLoopPingPong().setOnComplete(() => OnAnimationInComplete(onComplete));
        }
        else
            return tween.setEase(easeIn).setDelay(delayIn).setOnComplete(() => OnAnimationInComplete(onComplete));
    }

    protected LTDescr AnimateOut(LTDescr tween, Action onComplete)
    {
        if (!dataHasBeenInitialised)
            ReadAnimationData();

        Cancel();
        tweenId = tween.id;
        isAnimating = true;
        return tween.setEase(easeOut).setDelay(delayOut).setOnComplete(() => OnAnimationOutComplete(onComplete));
    }

    /// <summary>
    /// isAnimating is cleared only when a tween was recorded. The id stays set afterwards, so later
    /// calls cancel it again.
    /// </summary>
    public override void Cancel()
    {
        if (tweenId != -1)
        {
            isAnimating = false;
            LeanTween.cancel(tweenId);
        }
    }


    /// <summary>
    /// After the caller's callback runs, either the out animation chains on with the finishing step
    /// as its callback, or the finishing step runs now.
    /// </summary>
    private void OnAnimationInComplete(Action onComplete)
    {
        isAnimating = false;
        if (onComplete != null)
            onComplete.Invoke();
        if (animateOutAfterAnimateIn)
            AnimateOut(OnAllAnimationFinished);
        else
            OnAllAnimationFinished();
    }

    private void OnAnimationOutComplete(Action onComplete)
    {
        isAnimating = false;
        if (onComplete != null)
            onComplete.Invoke();
    }

    private void OnAllAnimationFinished()
    {
        // This runs only after an in animation, including one with a chained out; a plain
        // AnimateOut call never disables or destroys the object.
        if (disableAfterAnimating)
            gameObject.SetActive(false);
        if (destroyAfterAnimating)
            Destroy(gameObject);
    }
}
