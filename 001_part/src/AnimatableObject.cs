/*
 * Base for components that can jump to, or animate between, a start and an end state. Subclasses
 * supply the behaviour, and destroying the component cancels the animation it has running.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class AnimatableObject : MonoBehaviour
{
    public bool isAnimating
    {
        get;
        protected set;
    }

    public abstract void GoToStart();
    public abstract void GoToEnd();
    public abstract void AnimateIn(System.Action onComplete = null, bool log = false);
    public abstract void AnimateOut(System.Action onComplete = null, bool log = false);
    public abstract void Cancel();

    private void OnDestroy()
    {
        Cancel();
    }

}
