/*
 * Shared settings and lifecycle for entry animations: subclasses implement AnimateIn and
 * AnimateOut, set animated when AnimateIn runs, and route tween completion through
 * OnCompleteAnimIn, whose base version only invokes the caller's callback.
 */
using UnityEngine;

public abstract class EntryAnimBase : MonoBehaviour
{
    public float startDelay;
    public float time = .8f;
    public LeanTweenType easing = LeanTweenType.easeOutCubic;
    public LeanTweenType easingOut = LeanTweenType.easeInCubic;

    public bool animateOnEnable;
    public bool animateOutImmediatelyAfter;
    public bool animateOutOppositeDirection;
    public bool animated;
    public bool onlyAnimateOnce;

    public abstract void AnimateIn(System.Action onComplete = null);
    public abstract void AnimateOut(System.Action onComplete = null);

    void OnEnable()
    {
        if (onlyAnimateOnce && animated == true) return;

        if (animateOnEnable)
        {
            AnimateIn();
        }
    }

    public virtual void OnCompleteAnimIn(System.Action onComplete)
    {
        onComplete?.Invoke();
    }
}
