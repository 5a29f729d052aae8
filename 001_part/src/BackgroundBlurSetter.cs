/*
 * Animates a depth-of-field blur on a post-processing volume. Blur switches the effect on and
 * tweens its focus distance from 3 to 1 over half a second. Unblur tweens it back to 3 over 0.2
 * seconds and then switches the effect off.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class BackgroundBlurSetter : MonoBehaviour
{
    [SerializeField] private Volume backgroundBlur;

    private DepthOfField depthOfField;

    private void Start()
    {
        if (backgroundBlur.profile.TryGet<DepthOfField>(out depthOfField))
            depthOfField.active = false;
    }

    public void Blur()
    {
        depthOfField.active = true;
        float animationTime = 0.5f;

        // Cancelling this object's tweens first stops a running Unblur from later turning the
        // effect off in the middle of a Blur.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, 3f, 1f, animationTime).setOnUpdate(UpdatePostProcessing).setEase(LeanTweenType.linear);
    }

    public void Unblur()
    {
        float animationTime = 0.2f;

        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, 1f, 3f, animationTime).setOnUpdate(UpdatePostProcessing).setOnComplete(OnFinishedAnimating).setEase(LeanTweenType.linear);
    }

    private void OnFinishedAnimating() //TURN OFF POST PROCESSING WHEN FINISHED
    {
        depthOfField.active = false;
    }

    private void UpdatePostProcessing(float t)
    {
        depthOfField.focusDistance.value = t;
    }
}
