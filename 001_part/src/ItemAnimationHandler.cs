/*
 * Captures and restores the track 0 animation of a Spine SkeletonGraphic as an AnimState, and
 * raises events when the object is enabled or disabled so listeners can save or reapply that
 * state.
 */
using System;
using UnityEngine;

public class ItemAnimationHandler : MonoBehaviour
{
    protected Spine.Unity.SkeletonGraphic skeletonGraphic;

    public event Action<ItemAnimationHandler> onEnabled;
    public event Action<ItemAnimationHandler> onDisabled;
    private void Awake()
    {
        skeletonGraphic = GetComponent<Spine.Unity.SkeletonGraphic>();
    }

    private void OnEnable()
    {
        UnityEngine.Debug.Log("Enabled: " + name);

        onEnabled?.Invoke(this);
    }

    private void OnDisable()
    {
        UnityEngine.Debug.Log("Disabled: " + name);

        onDisabled?.Invoke(this);
    }

    /// <summary>
    /// Returns null when track 0 is empty. t is the position as a share of the animation end, for
    /// example 0.5 seconds into a 2 second animation gives 0.25.
    /// </summary>
    public AnimState GetState()
    {
        Spine.TrackEntry current = skeletonGraphic.AnimationState.GetCurrent(0);
        if (current == null) return null;
        UnityEngine.Debug.Log("Getting state: " + name + ", " + current.Animation.Name);
        AnimState animState = new AnimState()
        {
            animName = current.Animation.Name,
            trackIndex = current.TrackIndex,
            t = current.AnimationTime / current.AnimationEnd,
            looping = current.Loop,
            timeScale = current.TimeScale
        };
        return animState;
    }

    /// <summary>
    /// Needs Awake to have run so that skeletonGraphic is set.
    /// </summary>
    public void ApplyState(AnimState animState)
    {
        animState.ApplyTo(skeletonGraphic);
    }
}
