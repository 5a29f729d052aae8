/*
 * Abstract base for animation settings assets. It holds shared timings, LeanTween easing curves,
 * and flags for looping, enabling and cleanup. Each subclass adds the start and end values for one
 * animated property.
 */
using UnityEngine;

public abstract class AnimationData : ScriptableObject
{
    public float delayIn = 0f;
    public float timeIn = 1;
    public float delayOut = 0f;
    public float timeOut = 1;

    public LeanTweenType easeIn = LeanTweenType.easeOutCubic;
    public LeanTweenType easeOut = LeanTweenType.easeInCubic;

    public bool loop = false;
    public bool animateOnEnable = false;
    public bool disableAfterAnimating = false;
    public bool destroyAfterAnimating = false;
    public bool animateOutAfterAnimateIn = false;

    public bool alwaysResetToStart = true;
    public bool alwaysResetToStartOnExit = false;
}
