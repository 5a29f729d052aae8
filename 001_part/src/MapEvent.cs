/*
 * Builds the location event panel in two ways. For a MapLocationData, it picks one triggered event
 * list, records the event in the current save and clears the container. It then passes the list
 * on, and the Handle overrides add a text, image or puzzle entry each and ask for the next event,
 * until an ending hands control to the EndingHandler. For a MapEntry from the grid map, it
 * resolves the active SingleMapEntry and autosaves the grid ref. It then either shows an ending or
 * fills the text and sketch before sliding the panel in from x 1340. Exit slides the panel out,
 * and once that finishes a continued entry may be shown straight away.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NormeRio.Localization;

/// <summary>
/// Shows the event of a map location: the location's sequenced events whose triggers are set, as
/// texts and pictures down the event panel, with the item panels and OK button of
/// CharacterAndMapEventBase. The older grid map shows the event for a map entry here too, and
/// tracks which SingleMapEntry variant is active.
/// </summary>
public class MapEvent : EventTemplate
{
    /// <summary>
    /// Raised with the world position of the clicked location.
    /// </summary>
    public static event Action<Vector3> onStartedMapEvent;
    public static event Action onExitedMapEvent;

    [SerializeField] private CameraMover cameraMover;
    [SerializeField] private TextMeshProUGUI text_LocationName;
    [SerializeField] private Image image_Map;
    [SerializeField] private Sprite[] mapSprites;
    [SerializeField] private RectTransform eventContainer;
    [SerializeField] private TextLayout prefab_TextLayout;
    [SerializeField] private ImageLayout prefab_ImageLayout;
    [SerializeField] private ClockPuzzleSolutionEntry prefab_ClockPuzzleSolution;

    public Scrollbar scrollbar;

    public Camera eventCamera;
    public Camera deskCamera;

    public Canvas canvas;

    public Desk desk;
    public Lab lab;

    public TextMeshProUGUI text_Event;
    public Image image_Sketch;

    public EntryAnimBase buttonEntryAnim;

    public ShaderProgressAnimator anim;

    public EventTimer exploreEventTimer;

    /// <summary>
    /// The variant of mapEntry chosen by GetEntry; both are cleared in OnAnimatedOut unless a
    /// continued entry is shown.
    /// </summary>
    private SingleMapEntry singleMapEntry;
    private MapEntry mapEntry;

    public RandomMapEntries randomMapEntries;

    public GameObject rend;

    public EndingHandler endingHandler;

    /// <summary>
    /// Returns the plantRequired of the first option whose type is PlantRequired, or null when no
    /// entry is active or no option asks for a plant.
    /// </summary>
    public PlantData CurrentMapEntryPlantRequired()
    {
        if (singleMapEntry != null)
        {
            for (int i = 0; i < singleMapEntry.options.Length; i++)
            {
                if (singleMapEntry.options[i].optionType == EventOptionType.PlantRequired)
                {
                    return singleMapEntry.options[i].plantRequired;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Plays the last of the location's event lists whose triggers are all set; spriteIndex picks
    /// the map picture. Nothing happens for a null location or when no list qualifies.
    /// </summary>
    public void DisplayEvent(MapLocationData locationData, Transform origin, int spriteIndex)
    {
        if (locationData == null) return;

        LocationEventWithTriggers chosen = null;
        // Walks from the end and stops at the first match, so the last qualifying list wins: with
        // lists A, B, C where only A's and B's triggers are set, B is chosen.
        for (int i = locationData.locationEventsWithTriggers.Length - 1; i >= 0 && chosen == null; i--)
        {
            if (PlayerData.currentSave.TriggersSet(locationData.locationEventsWithTriggers[i].requiredTriggers))
            {
                chosen = locationData.locationEventsWithTriggers[i];
            }
        }
        if (chosen == null) return;

        // Written before anything is shown, so the save records which location and which map
        // picture the open event belongs to.
        PlayerData.currentSave.mapEventIsActive = true;
        PlayerData.currentSave.lastMapEventID = locationData.ID;
        PlayerData.currentSave.mapSpriteIndex = spriteIndex;

        text_LocationName.text = LocalizationHandler.GetLocalizedStringWhichIsAllowedToBeEmpty(locationData.locationName);
        // spriteIndex must be a valid index into mapSprites, otherwise the array access throws.
        image_Map.sprite = mapSprites[spriteIndex];
        // Entries from an earlier event are destroyed so the new ones start in an empty container,
        // and the scrollbar is reset to 1.
        eventContainer.DestroyAllChildren();
        scrollbar.value = 1f;

        cameraMover.SetCameraMode(CameraMode.Shop);
        // Listeners get the highlight's world position, or this panel's own position when no
        // highlight is passed.
        onStartedMapEvent?.Invoke(origin != null ? origin.position : transform.position);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.mapEventWhoosh);

        DisplayEvent(chosen.locationEvents);
    }

    protected override void HandleTextEvent(TextEvent textEvent)
    {
        Instantiate(prefab_TextLayout, eventContainer).SetText(LocalizationHandler.GetLocalizedString(textEvent.text));
        // Each handler adds its entry and then asks for the next event, so the whole list is laid
        // out in order from one start.
        HandleNextEvent();
    }

    protected override void HandleImageEvent(ImageEvent imageEvent)
    {
        AddImage(imageEvent.sprite);
        HandleNextEvent();
    }

    protected override void HandleLocalisedImageEvent(LocalisedImageEvent imageEvent)
    {
        AddImage(imageEvent.sprite.LoadAsset());
        HandleNextEvent();
    }

    /// <summary>
    /// A returning visit is set off from what came before by a divider.
    /// </summary>
    protected override void HandleRevisitLocationEvent(RevisitLocationEvent revisitLocationEvent)
    {
        AddImage(revisitLocationEvent.divider.sprite);
        HandleNextEvent();
    }

    protected override void HandleClockPuzzleSolutionEvent(ClockPuzzleSolutionEvent solutionEvent)
    {
        Instantiate(prefab_ClockPuzzleSolution, eventContainer).SetData(solutionEvent);
        HandleNextEvent();
    }

    /// <summary>
    /// Unlike the other handlers this does not call HandleNextEvent, so an ending stops the
    /// sequence and the EndingHandler takes over.
    /// </summary>
    protected override void HandleEndingEvent(EndingData endingData)
    {
        endingHandler.HandleEnding(endingData);
    }

    /// <summary>
    /// The location's events start once the event panel has animated in.
    /// </summary>
    protected override void OnEntryAnimsCompleted()
    {
        base.OnEntryAnimsCompleted();
        HandleNextEvent();
    }

    /// <summary>
    /// The event is marked over, and its exit listeners have run, before the base autosaves.
    /// </summary>
    protected override void ExitEvent()
    {
        PlayerData.currentSave.mapEventIsActive = false;
        onExitedMapEvent?.Invoke();
        base.ExitEvent();

        exploreEventTimer.Play();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.leaveArea);
    }

    private void AddImage(Sprite sprite)
    {
        Instantiate(prefab_ImageLayout, eventContainer).SetImage(sprite);
    }

    public void DisplayEvent(MapEntry _mapEntry)
    {
        mapEntry = _mapEntry;
        singleMapEntry = GetEntry(_mapEntry);

        // The grid ref is saved and autosaved before the ending check, so it is recorded whichever
        // branch runs; Exit clears it again.
        PlayerData.instance.currentGridRef = mapEntry.gridRef;
        Debug.Log("Go to map event, save grid ref: " + mapEntry.gridRef);
        PlayerData.Autosave();

        if(singleMapEntry.ending != null)
        {
            Debug.Log("There is an ending event here, checking to see if conditions are met");

            // An ending replaces the event only when its triggers are set and the game is not yet
            // finished; the early return leaves the panel untouched but still restarts the explore
            // timer.
            if (PlayerData.instance.TriggersSet(singleMapEntry.ending.requiredTriggers) && PlayerData.instance.gameFinished == false)
            {
                //play ending event instead of this one
                endingHandler.gameObject.SetActive(true);
                endingHandler.ShowEnding(singleMapEntry.ending, false);

                exploreEventTimer.Play();

                resetHintActionEvent.Raise();

                return;
            }
        }

        // The title is the translated location name, or the raw grid ref when the entry has no
        // name phrase.
        DisplayEvent(string.IsNullOrEmpty(_mapEntry.phrase_locationName) ? _mapEntry.gridRef : LocalizationService.GetPhraseTranslation(_mapEntry.phrase_locationName), singleMapEntry.options);

        // Cancelling tweens on this object drops a pending OnReadyToShowButtons from an earlier
        // display, so the buttons stay off for a full second from this call.
        LeanTween.cancel(gameObject);
        buttonsCanBeActive = false;
        // A blank event text falls back to a random line; otherwise the translated text has its
        // <letter20> token replaced by the translated letter20 phrase.
        if (string.IsNullOrWhiteSpace(singleMapEntry.phrase_eventText))
        {
            text_Event.text = randomMapEntries.GetRandom();
        }
        else text_Event.text = LocalizationService.GetPhraseTranslation(singleMapEntry.phrase_eventText).Replace("<letter20>", LocalizationService.GetPhraseTranslation("letter20"));
        if (singleMapEntry.sketch != null)
        {
            image_Sketch.gameObject.SetActive(true);
            image_Sketch.sprite = singleMapEntry.sketch;
            image_Sketch.SetNativeSize();
        }
        else
        {
            image_Sketch.gameObject.SetActive(false);
        }
        // Moves the panel to x 1340 and renders through eventCamera during the slide; OnAnimatedIn
        // puts it back at x 0 and switches to deskCamera.
        PrepareToAnimate();
        anim.AnimateIn(OnAnimatedIn);
        LeanTween.delayedCall(gameObject, 1f, OnReadyToShowButtons);

        scrollbar.value = 1f;

        // Passes false when the event opens, while ResolveOption passes true once an option marks
        // the area visited.
        desk.OnVisitedGridRef(_mapEntry.gridRef, false);

        lab.EmptyAllSlots();
    }

    private void OnReadyToShowButtons()
    {
        nameCanBeActive = true;
        buttonsCanBeActive = true;
    }

    private void OnAnimatedIn()
    {
        canvas.worldCamera = deskCamera;
        Vector3 newPos = transform.localPosition;
        newPos.x = 0;
        transform.localPosition = newPos;
        rend.SetActive(false);
    }

    private void PrepareToAnimate()
    {
        canvas.worldCamera = eventCamera;
        Vector3 newPos = transform.localPosition;
        newPos.x = 1340;
        transform.localPosition = newPos;
        rend.SetActive(true);
    }

    private void OnAnimatedOut()
    {
        gameObject.SetActive(false);
        rend.SetActive(false);
        // After the slide out, a continued entry is shown only if its triggers are now set and
        // GetEntry resolves to a different variant from the one just shown, which keeps the same
        // event from reopening; otherwise the state is cleared.
        if(mapEntry.continuedEntry != null && PlayerData.instance.TriggersSet(mapEntry.requiredTriggersForContinue) && GetEntry(mapEntry) != singleMapEntry)
        {
            DisplayEvent(mapEntry.continuedEntry);
        }
        else
        {
            mapEntry = null;
            singleMapEntry = null;
        }
    }

    private SingleMapEntry GetEntry(MapEntry mapEntry)
    {
        // Priority order: a continued entry whose triggers are set, resolved through its own
        // chain, then the first trigger-dependent entry whose triggers are set, then the default
        // entry.
        if(mapEntry.continuedEntry != null && PlayerData.instance.TriggersSet(mapEntry.requiredTriggersForContinue))
        {
            return GetEntry(mapEntry.continuedEntry);
        }

        for(int i = 0; i < mapEntry.triggerDependentEntries.Count; i++)
        {
            if(PlayerData.instance.TriggersSet(mapEntry.triggerDependentEntries[i].requiredTriggers))
            {
                return mapEntry.triggerDependentEntries[i].entry;
            }
        }
        return mapEntry.entry;
    }

    public override void OnUsedRightPlant(Plant plant, EventOption option)
    {
        base.OnUsedRightPlant(plant, option);

        GameObject plantPopup = Instantiate(identifiedPlantDisplayPrefab);
        plantPopup.GetComponent<SuccessfulIdentificationPopup>().Init(plant, option);
    }

    public override void OnUsedWrongPlant()
    {
        base.OnUsedWrongPlant();
        // The wrong-plant handler gets the slot, the current options and the translated narration
        // before the plant is released from the slot.
        wrongPlantHandler.OnWrongPlantUsed(plantSlot, singleMapEntry.options, LocalizationService.GetPhraseTranslation("narration_prepared"));
        plantSlot.ReleaseCurrentPlant();
    }

    public override void ResolveOption(EventOption option)
    {
        base.ResolveOption(option);
        // Only options flagged for it tick the grid ref off in the save and mark it visited on the
        // desk.
        if (option.setMapAreaVisitedAfterThisOption)
        {
            PlayerData.instance.TickOffArea(mapEntry.gridRef);
            desk.OnVisitedGridRef(mapEntry.gridRef, true);
        }
    }

    public override void Exit(bool dismissed = false)
    {
        base.Exit(dismissed);
        exploreEventTimer.Play();
        PrepareToAnimate();
        anim.AnimateOut(OnAnimatedOut);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.leaveArea);

        // The grid ref is cleared and autosaved on exit, so the save no longer points at this
        // location.
        PlayerData.instance.currentGridRef = "";
        PlayerData.Autosave();
    }

    public string GetHint()
    {
        if (singleMapEntry != null && singleMapEntry.hints != null)
        {
            // Hints are searched from the last, so the latest hint whose triggers are set is used;
            // <PlantName> is filled from the first option's plant when it has one, and null means
            // no hint applies.
            for (int i = singleMapEntry.hints.Length - 1; i >= 0; i--)
            {
                if (PlayerData.instance.TriggersSet(singleMapEntry.hints[i].requiredTriggers))
                {
                    if (singleMapEntry.options[0].plantRequired != null)
                    {
                        return LocalizationService.GetPhraseTranslation(singleMapEntry.hints[i].phrase_hint).Replace("<PlantName>", singleMapEntry.options[0].plantRequired.localisedPlantName);
                    }
                    return LocalizationService.GetPhraseTranslation(singleMapEntry.hints[i].phrase_hint);
                }
            }
        }
        return null;
    }
}
