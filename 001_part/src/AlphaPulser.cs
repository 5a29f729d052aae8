/*
 * Loops a UI element's alpha back and forth between full and 0.3 opacity until stopped. StartPulse
 * picks one of three tween routes by component: TextMeshProUGUI, legacy Text, or plain
 * RectTransform alpha. It records the tween id so StopPulse can cancel it and snap alpha back to
 * the start value. The pulsing flag stops repeated starts from stacking tweens and makes stopping
 * a no-op when idle.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AlphaPulser : MonoBehaviour
{
    private float startAlpha = 1;
    private float endAlpha = .3f;
    private float time = 1;
    private LeanTweenType easing = LeanTweenType.easeInCubic;

    bool pulsing = false;
    int tweenID;
    RectTransform rt;
    bool isText;

    TextMeshProUGUI TMP;

    void Awake()
    {
        rt = GetComponent<RectTransform>();
        isText = GetComponent<Text>() != null;

        TMP = GetComponent<TextMeshProUGUI>();
    }

    public void StartPulse()
    {
        if (pulsing == false)
        {
            if (TMP != null)
            {
                Color col = TMP.color;
                col.a = startAlpha;
                TMP.color = col;

                Color col2 = col;
                col2.a = endAlpha;

                // The TMP colour is tweened as a whole Color through a value tween, with
                // UpdateColor writing each step back; only alpha differs between the two
                // endpoints.
                tweenID = LeanTween.value(gameObject, col, col2, time).setOnUpdate(UpdateColor).setEase(easing).setLoopPingPong().uniqueId;
            }
            else if (isText)
            {
                // A zero-length tween snaps to startAlpha so every pulse begins from the same
                // value.
                LeanTween.alphaText(rt, startAlpha, 0);
                tweenID = LeanTween.alphaText(rt, endAlpha, time).setEase(easing).setLoopPingPong().uniqueId;
            }
            else
            {
                LeanTween.alpha(rt, startAlpha, 0);
                tweenID = LeanTween.alpha(rt, endAlpha, time).setEase(easing).setLoopPingPong().uniqueId;
            }
            pulsing = true;
        }
    }

    void UpdateColor(Color color)
    {
        TMP.color = color;
    }

    public void StopPulse()
    {
        if (pulsing == true)
        {
            pulsing = false;

            LeanTween.cancel(tweenID);

            if (TMP != null)
            {
                Color col = TMP.color;
                col.a = startAlpha;
                TMP.color = col;
            }
            else if (isText)
            {
                LeanTween.alphaText(rt, startAlpha, 0);
            }
            else
            {
                LeanTween.alpha(rt, startAlpha, 0);
            }
        }
    }
}
