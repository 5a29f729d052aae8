/*
 * Tweens one named float on the Image's own material copy from its current value to a target.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShaderPropertyAnimator : MonoBehaviour
{
    public Image img;
    public string propertyName = "_Progress";

    private void Awake()
    {
        img.material = Instantiate(img.material);
        img.material.SetFloat(propertyName, 0f);
    }

    public void SetValue(float time, float val, Action OnComplete = null)
    {
        // Reading the live value makes each call start wherever the property currently stands.
        var fromVal = img.material.GetFloat(propertyName);
        LeanTween.value(gameObject, fromVal, val, time).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
    }

    void OnUpdateVal(float val)
    {
        img.material.SetFloat(propertyName, val);
    }



}
