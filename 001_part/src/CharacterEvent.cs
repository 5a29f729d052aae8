using System;
using UnityEngine;

/// <summary>
/// A customer's visit: the character walks into the shop, then the visit's sequenced events play,
/// with dialogue spoken in speech bubbles; when the sequence ends the character walks out and the
/// visit is reported finished. Its name plate and buttons may show from the end of the entry
/// animations until the visit exits.
/// </summary>
public class CharacterEvent : EventTemplate
{
    [SerializeField] private SpeechHandler speechHandler;
    [SerializeField] private CharacterAnimationHandler characterAnimationHandler;
    [SerializeField] private EndingHandler endingHandler;

    public event Action onVisitFinished;

    private VisitData currentVisit;

    public void StartVisit(VisitData visitData)
    {
        currentVisit = visitData;

        characterAnimationHandler.onCharacterEntered += OnCharacterEntered;
        characterAnimationHandler.EnterShop(visitData);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.characterEnter, 0.5f);
    }

    private void OnCharacterEntered()
    {
        characterAnimationHandler.onCharacterEntered -= OnCharacterEntered;
        DisplayEvent(currentVisit.visitEvents);
    }

    public void Hide()
    {
        HideVisuals();
    }

    public void Show()
    {
        UnhideVisuals();
    }

    /// <summary>
    /// An ending takes over the shop, so the visit's speech and panels are cleared away.
    /// </summary>
    public void OnEndingTriggered()
    {
        speechHandler.Clear();
        HideVisuals();
    }

    protected override void HandleDialogueEvent(DialogueEvent dialogueEvent)
    {
        speechHandler.onFinishedSpeech += OnFinishedSpeech;
        speechHandler.DisplaySpeech(dialogueEvent);
    }

    private void OnFinishedSpeech()
    {
        speechHandler.onFinishedSpeech -= OnFinishedSpeech;
        HandleNextEvent();
    }

    protected override void HandleEndingEvent(EndingData endingData)
    {
        endingHandler.HandleEnding(endingData);
    }

    /// <summary>
    /// The visit goes on once every slot of the special panel holds its item; wrong items cost dread.
    /// </summary>
    public override void HandleItemsRequiredSpecialEvent(ItemsRequiredSpecialEvent itemsRequiredSpecialEvent)
    {
        base.HandleItemsRequiredSpecialEvent(itemsRequiredSpecialEvent);
        itemsRequiredPanel.onUsedCorrectItem += HandleNextEvent;
        itemsRequiredPanel.onUsedIncorrectItem += OnUsedIncorrectItem;
    }

    protected override void PauseEvent()
    {
        base.PauseEvent();
        speechHandler.PauseEvent();
    }

    protected override void ResumeEvent()
    {
        speechHandler.ResumeEvent();
        base.ResumeEvent();
    }

    /// <summary>
    /// The sequence starts once the visit's panels have animated in.
    /// </summary>
    protected override void OnEntryAnimsCompleted()
    {
        base.OnEntryAnimsCompleted();
        nameCanBeActive = true;
        buttonsCanBeActive = true;
        HandleNextEvent();
    }

    protected override void ExitEvent()
    {
        nameCanBeActive = false;
        buttonsCanBeActive = false;
        base.ExitEvent();

        speechHandler.Clear();
        characterAnimationHandler.onCharacterExited += OnCharacterExited;
        characterAnimationHandler.Exit();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.characterExit, 0.5f);
    }

    private void OnCharacterExited()
    {
        characterAnimationHandler.onCharacterExited -= OnCharacterExited;
        currentVisit = null;
        onVisitFinished?.Invoke();
    }
}
