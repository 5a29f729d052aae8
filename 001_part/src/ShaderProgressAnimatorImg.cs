/*
 * Tweens the _Progress float on an Image's material the same way as the RawImage version, and can
 * also start the fill automatically each time the object is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShaderProgressAnimatorImg : MonoBehaviour
{
    public Image img;
    public float time = 2f;

    public bool animateOnEnable;

    private void Awake()
    {
        // Each component gets its own material copy, so progress changes do not show on other
        // Images that share it.
        img.material = Instantiate(img.material);
        img.material.SetFloat("_Progress", 0f);
    }

    private void OnEnable()
    {
        if (animateOnEnable) AnimateIn(null);
    }

    public void AnimateIn(Action OnComplete)
    {
        img.material.SetFloat("_Progress", 0f);

        LeanTween.value(gameObject, 0f, 1f, time).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
    }

    void OnUpdateVal(float val)
    {
        img.material.SetFloat("_Progress", val);
    }

    public void AnimateOut(Action OnComplete)
    {
        LeanTween.cancel(gameObject);
        // Runs over a fixed one second, not over time.
        LeanTween.value(gameObject, 1f, 0f, 1f).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
    }

}
