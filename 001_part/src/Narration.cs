/*
 * Plays one narration entry. The text and listed images fade in over one second, stay until the
 * given time, then fade out, while the container drifts sideways throughout. The object destroys
 * itself when the drift ends, and SetText starts all of this, so it must be called after
 * instantiation.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Narration : MonoBehaviour
{
    public GameObject container;
    public RectTransform[] objectsToFade;

    public TextMeshProUGUI text_Narration;
    float time;
    RectTransform rt;

    public void SetText(string text, float time)
    {
        this.time = time;
        text_Narration.text = text;
        rt = GetComponent<RectTransform>();

        float animTime = 1;

        for(int i = 0; i < objectsToFade.Length; i++)
        {
            // A zero-length tween snaps alpha to 0 so the fade-in starts from transparent.
            LeanTween.alpha(objectsToFade[i], 0, 0);

            LeanTween.alpha(objectsToFade[i], 1, animTime).setEase(LeanTweenType.easeOutCubic);
            // The fade-out delay counts from this call, so with time 4 the image fades in over 0–1
            // s and out over 4–5 s.
            LeanTween.alpha(objectsToFade[i], 0, animTime).setEase(LeanTweenType.easeInCubic).setDelay(time);
        }

        Color from = text_Narration.color;
        from.a = 0;
        text_Narration.color = from;
        Color to = from;
        to.a = 1;

        LeanTween.value(gameObject, from, to, animTime).setOnUpdate(UpdateColor).setEase(LeanTweenType.easeOutCubic);
        LeanTween.value(gameObject, to, from, animTime).setOnUpdate(UpdateColor).setEase(LeanTweenType.easeOutCubic).setDelay(time);


        // Drift is 7 units per second of display, with the start shifted left by half. For
        // example, time 4 gives 28 units, moving from −14 to +14 around the start position.
        float distToMove = 7 * time;

        Vector3 pos = container.transform.localPosition;
        pos.x -= distToMove * 0.5f;
        container.transform.localPosition = pos;

        // The move lasts time + 2 s, one second past the fade-out's end, so destruction comes
        // after everything has faded.
        LeanTween.moveLocalX(container, container.transform.localPosition.x + distToMove, time + animTime * 2f).setOnComplete(OnAnimatedOut);
    }

    void UpdateColor(Color color)
    {
        text_Narration.color = color;
    }

    void OnAnimatedOut()
    {
        Destroy(gameObject);
    }
}
