/*
 * Shows one page of the intro. Start fills in the sketch image and two localized text fields.
 * AnimateIn and AnimateOut play separate entry and exit animation groups, and only the exit passes
 * a completion callback on to its caller. GotoStart resets only the entry animations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;
using TMPro;

public class IntroSegment : MonoBehaviour
{
    [SerializeField] private Image image_Sketch;
    [SerializeField] private Sprite sprite_Sketch;
    [SerializeField] private LocalizedString segment1;
    [SerializeField] private LocalizedString segment2;
    [SerializeField] private TextMeshProUGUI text_Segment1;
    [SerializeField] private TextMeshProUGUI text_Segment2;
    [SerializeField] private AnimationGroup entryAnims;
    [SerializeField] private AnimationGroup exitAnims;

    private void Start()
    {
        image_Sketch.sprite = sprite_Sketch;
        text_Segment1.text = LocalizationHandler.GetLocalizedString(segment1);
        text_Segment2.text = LocalizationHandler.GetLocalizedString(segment2);
    }

    public void GotoStart()
    {
        entryAnims.GoToStart();
    }

    public void AnimateIn()
    {
        entryAnims.AnimateIn(null);
    }

    public void AnimateOut(System.Action onComplete = null)
    {
        exitAnims.AnimateOut(onComplete);
    }
}
