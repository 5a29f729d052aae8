/*
 * Drives the _Progress float on a RawImage's material with LeanTween: AnimateIn runs from 0 to 1
 * over time seconds, and AnimateOut cancels any running tween and returns to 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShaderProgressAnimator : MonoBehaviour
{
    public RawImage img;
    public float time = 2f;

    private void Awake()
    {
        // Copying the material keeps these writes off other images that share it.
        img.material = Instantiate(img.material);
        img.material.SetFloat("_Progress", 0f);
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
        LeanTween.value(gameObject, 1f, 0f, 1f).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
    }

}
