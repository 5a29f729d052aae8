/*
 * Reveals an image through its material on a per-instance copy. AnimateIn drives _Progress from 0
 * to 1 over time and then pulses _Brightness once. AnimateOut cancels every tween on the object
 * and runs _Progress back to 0 over one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleLogoAnimation : MonoBehaviour
{
    public Image img;

    public float time = 2f;

    public bool animOnEnable;

    private void Awake()
    {
        img.material = Instantiate(img.material);
        img.material.SetFloat("_Progress", 0);
    }

    private void OnEnable()
    {
        if (animOnEnable)
        {
            AnimateIn(null);
        }
    }

    public void AnimateIn(System.Action OnComplete)
    {
        img.material.SetFloat("_Progress", 0);
        LeanTween.value(gameObject, 0f, 1f, time).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);

        img.material.SetFloat("_Brightness", 0f);
        // Starts after the reveal. Ping-pong with one loop takes brightness from 0 up to 1 and
        // back over one second each way.
        LeanTween.value(gameObject, 0f, 1f, 1f).setLoopPingPong(1).setDelay(time).setEase(LeanTweenType.easeInOutCubic).setOnUpdate(OnUpdateBrightness);
    }

    void OnUpdateVal(float val)
    {
        img.material.SetFloat("_Progress", val);
    }

    void OnUpdateBrightness(float val)
    {
        img.material.SetFloat("_Brightness", val);
    }

    public void AnimateOut(System.Action OnComplete)
    {
        // Cancelling first also stops a pending brightness pulse and the reveal's completion
        // callback.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, 1f, 0f, 1f).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
    }
}
