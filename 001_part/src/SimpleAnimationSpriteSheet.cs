/*
 * Drives an Image's sprite from a 0 to 1 progress value that LeanTween tweens upward over timeIn
 * or downward over timeOut, so the frames play forwards going in and backwards going out.
 * GoToStart and GoToEnd jump straight to the first and last frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps an image through a sequence of sprites over the animation time; when looping it restarts
/// from the first frame.
/// </summary>
public class SimpleAnimationSpriteSheet : SimpleAnimation
{
    [SerializeField] private Image image;
    [SerializeField] private Sprite[] frames;

    public override bool HasNoAnimationData()
    {
        return true;
    }

    protected override void ReadAnimationData()
    {
    }

    public override void AnimateIn(Action onComplete = null, bool log = false)
    {
        // Resetting first makes each play begin from the first frame.
        if (alwaysResetToStart)
            GoToStart();

        AnimateIn(LeanTween.value(gameObject, 0f, 1f, timeIn), onComplete).setOnUpdate(SetProgress);
    }

    public override void AnimateOut(Action onComplete = null, bool log = false)
    {
        AnimateOut(LeanTween.value(gameObject, 1f, 0f, timeOut), onComplete).setOnUpdate(SetProgress);
    }

    public override void GoToStart()
    {
        SetProgress(0f);
    }

    public override void GoToEnd()
    {
        SetProgress(1f);
    }

    private void SetProgress(float progress)
    {
        // With no frames, the image keeps whatever sprite it already has.
        if (frames.Length == 0)
            return;

        // With 4 frames, progress 0.6 gives floor(2.4) = 2. Progress 1 gives 4, which the clamp
        // turns into 3, so the end shows the last frame and never indexes past the array.
        int frame = Mathf.Clamp(Mathf.FloorToInt(progress * frames.Length), 0, frames.Length - 1);
        image.sprite = frames[frame];
    }
}
