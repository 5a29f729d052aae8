/*
 * Shows a full-screen colored overlay, fades its alpha to zero with LeanTween, then deactivates
 * it; the overlay starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenFlash : MonoBehaviour
{
    private RectTransform rt;
    private Image image;

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        SetInactive();
    }

    public void DoFlash(float intensity = 1f, float time = .5f)
    {
        DoFlash(Color.white, intensity, time);
    }

    public void DoFlash(Color color, float intensity = 1f, float time = .5f)
    {
        gameObject.SetActive(true);
        // Intensity becomes the starting opacity, so 0.6 starts at 60% alpha.
        color.a = intensity;
        image.color = color;

        // Stops any running fade so a new flash restarts cleanly and an earlier completion
        // callback cannot hide it early.
        LeanTween.cancel(gameObject);
        LeanTween.alpha(rt, 0f, time).setOnComplete(SetInactive);
    }

    private void SetInactive()
    {
        gameObject.SetActive(false);
    }
}
