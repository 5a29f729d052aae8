/*
 * A chapter button in the prologue strip. SetChapterNumber stores its day index and numeral and
 * marks it available only up to the save's current day. Unavailable buttons fade to white at 20%
 * alpha and ignore clicks. A click raises onClick with the day index, and Select and Deselect
 * tween the scale to 1.4 and back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;
using TMPro;
using System;

public class PrologueChapterButton : ButtonClickHandler
{
    [SerializeField] private Image image_Outline;
    [SerializeField] private TextMeshProUGUI text_ChapterNumber;
    public bool isAvailable { get; private set; }

    private int dayIndex;
    private Image image_Dot;

    public event Action<int> onClick;

    protected override void OnClick()
    {
        if (!isAvailable) return;
        
        onClick?.Invoke(dayIndex);
    }

    private void SetUnavailable()
    {
        var tempColor = Color.white; 
        tempColor.a = 0.2f;
        
        image_Outline.color = tempColor;
        text_ChapterNumber.color = tempColor;

        // The connector dot fades with the button only if AddDot ran before SetChapterNumber.
        if (image_Dot != null) image_Dot.color = tempColor;
    }

    public void Select()
    {
        LeanTween.scale(gameObject, Vector3.one * 1.4f, 0.2f);
    }

    public void Deselect()
    {
        LeanTween.scale(gameObject, Vector3.one, 0.2f);
    }

    public void AddDot(GameObject dot)
    {
        image_Dot = dot.GetComponent<Image>();
    }

    public void SetChapterNumber(int dayIndex, string chapterNumber)
    {
        this.dayIndex = dayIndex;
        text_ChapterNumber.text = chapterNumber;
        
        // Day indexes above the save's current day are locked.
        isAvailable = dayIndex <= PlayerData.currentSave.currentDayIndex;
        
        if(!isAvailable)
            SetUnavailable();
    }
}
