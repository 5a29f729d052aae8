/*
 * Pulses a _Brightness shader value on a set of images with a LeanTween ping-pong tween, which
 * callers start and stop.
 */
using UnityEngine;
using UnityEngine.UI;
public class BrightnessPulser : MonoBehaviour
{
    public Image[] images;

    private bool pulsing;
    private int tweenID;

    private void Awake()
    {
        for (int i = 0; i < images.Length; i++)
        {
            // Each image gets its own material copy, so brightness changes don't spread to other
            // images that share the original.
            images[i].material = Instantiate(images[i].material);
        }
    }

    public void StartPulse()
    {
        if (!pulsing)
        {
            // Loops from 0 to 0.7 and back, one second each way. The pulsing flag stops a second
            // call from stacking another tween.
            tweenID = LeanTween.value(0, 0.7f, 1f).setOnUpdate(OnUpdate).setLoopPingPong().uniqueId;
            pulsing = true;
        }      
    }

    public void StopPulse()
    {
        if (pulsing)
        {
            pulsing = false;
            LeanTween.cancel(tweenID);
            for (int i = 0; i < images.Length; i++)
            {
                images[i].material.SetFloat("_Brightness", 0);
            }
        }
    }

    private void OnDestroy()
    {
        // Cancelled on destroy so the tween stops writing to these images.
        if (pulsing)
        {
            pulsing = false;
            LeanTween.cancel(tweenID);
        }
    }

    void OnUpdate(float val)
    {
        for (int i = 0; i < images.Length; i++)
        {
            images[i].material.SetFloat("_Brightness", val);
        }
    }
}
