/*
 * Builds the prologue chapter selector and shows each chapter's text. Start adds a button for
 * every day except the last two, with a dot between neighbours. After half a second it shows the
 * text for the save's current day. Button clicks and shoulder inputs all go through ShowText.
 * ShowText moves the magnifying glass, fades out the previous text, spawns the new one and swaps
 * which button is enlarged. currentDayIndex, prevDayIndex and lastText carry that state between
 * calls, and AnimateOut sets hasExited so later requests do nothing.
 */
using System;
using System.Collections.Generic;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PrologueHandler : MonoBehaviour
{
    [SerializeField] private DaysData daysData;
    
    [SerializeField] private PrologueChapterButton prefab_ChapterButton;
    [SerializeField] private GameObject prefab_Dot;
    [SerializeField] private RectTransform chapterButtonContainer;
    
    [SerializeField] private TextMeshProUGUI text_DayNumber;
    
    [SerializeField] private PrologueText prefab_PrologueText;
    [SerializeField] private RectTransform textContainer;
    
    [SerializeField] private GameObject magnifyingGlass;
    
    [SerializeField] private AnimationGroup entryAnims;

    private List<PrologueChapterButton> chapterButtons;
    private PrologueText lastText;
    /// <summary>
    /// Starts at -1 so the first ShowText never matches it; lastText is still null then, so it is
    /// not used as an index.
    /// </summary>
    private int prevDayIndex = -1;
    private int currentDayIndex;
    private bool hasExited;

    private void OnEnable()
    {
        InputManager.controls.Gameplay.LeftShoulder.performed += LeftShoulderInput;
        InputManager.controls.Gameplay.RightShoulder.performed += RightShoulderInput;
    }

    private void OnDisable()
    {
        InputManager.controls.Gameplay.LeftShoulder.performed -= LeftShoulderInput;
        InputManager.controls.Gameplay.RightShoulder.performed -= RightShoulderInput;
        
        // Relies on Start having filled chapterButtons.
        for (int i = 0; i < chapterButtons.Count; i++)
        {
            chapterButtons[i].onClick -= OnClickChapterButton;
        }
    }
    
    private void Start()
    {
        // Labels the current day with its numeral, for example index 2 gives III.
        text_DayNumber.text = Numerals.numeralList[PlayerData.currentSave.currentDayIndex];
        
        //-2 as the epilogue and final day are not selectable in the prologue
        var totalDays = daysData.days.Length - 2;

        chapterButtons = new List<PrologueChapterButton>();
        
        for (int i = 0; i < totalDays; i++)
        {
            var button = Instantiate(prefab_ChapterButton, chapterButtonContainer);

            // Dots go only between buttons, so 5 buttons get 4 dots, placed right after their
            // button in the container.
            if (i < totalDays - 1)
            {
                var dot = Instantiate(prefab_Dot, chapterButtonContainer);
                button.AddDot(dot);
            }
            
            button.onClick += OnClickChapterButton;
            // AddDot runs first so a locked button can also fade its dot.
            button.SetChapterNumber(i, Numerals.numeralList[i]);
            
            chapterButtons.Add(button);
        }

        LeanTween.delayedCall(0.5f, () => ShowText(PlayerData.currentSave.currentDayIndex));
    }

    private void LeftShoulderInput(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        ScrollLeft();
    }
    
    private void RightShoulderInput(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        ScrollRight();
    }

    private void ScrollLeft()
    {
        // No availability check is needed going left, since every day below an available one is
        // also available.
        if (currentDayIndex <= 0)
            return;

        currentDayIndex--;
        ShowText(currentDayIndex);
    }
    
    private void ScrollRight()
    {
        if (currentDayIndex >= chapterButtons.Count - 1)
            return;

        // Scrolling right stops at the first locked chapter.
        if (!chapterButtons[currentDayIndex + 1].isAvailable)
            return;
            
        currentDayIndex++;
        ShowText(currentDayIndex);
    }

    private void OnClickChapterButton(int dayIndex)
    {
        ShowText(dayIndex);
    }
    
    private void ShowText(int dayIndex)
    {
        if (hasExited) return;
        
        // Choosing the chapter already shown leaves its text alone.
        if (prevDayIndex == dayIndex)
            return;

        currentDayIndex = dayIndex;
        
        LeanTween.move(magnifyingGlass, chapterButtons[dayIndex].transform.position, 0.2f).setEase(LeanTweenType.easeOutCubic);
        
        if (lastText != null)
        {
            lastText.StartDisappearingText();
            // prevDayIndex is valid here because lastText is only set together with it.
            chapterButtons[prevDayIndex].Deselect();
        }
        
        var text = Instantiate(prefab_PrologueText, textContainer);
        text.ShowText(LocalizationHandler.GetLocalizedString(daysData.prologue[dayIndex]));
        
        chapterButtons[dayIndex].Select();
        
        prevDayIndex = dayIndex;
        lastText = text;
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.newPrologueEntry, 1f);
    }

    public void AnimateOut()
    {
        entryAnims.AnimateOut();
        lastText.StartDisappearingText();
        // Set after the last text starts fading, so later clicks or shoulder inputs do nothing.
        hasExited = true;
    }
}
