/*
 * Runs the title screen: a timed seed and logo animation, menu buttons revealed on the first
 * input, and the start of a new, continued or loaded game. Start schedules AfterFadeIn after 1.5
 * s, which chains the seed animation into DoLogoAnim and then OnComplete. Start also decides from
 * the save list whether Continue is shown. A mouse click or Submit can reveal and select the
 * buttons before the logo finishes. StartGame upgrades version-0 saves by rebuilding which plants
 * are identified from past visits, map entries and triggers. It then either shows the intro for a
 * fresh game or fades into the saved scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class IntroScreen : MonoBehaviour
{
    public AllPlantData allPlants;
    public StartingData startingData;
    public AllCharacterVisits allVisits;
    public AllMapEntries allMapEntries;
    public PlantData redAbony;
    public PlantData swiftsnare;
    public Trigger swiftsnareUsedTrigger;
    public Trigger ritualCompletedTrigger;
    public EndingEntry ritualEndingEntry;
    public RuntimeBloom runtimeBloom;
    public GameObject saveGameSelector;
    public SimpleEntryAnimVert seedEntryAnim;
    public TitleLogoAnimation logoAnim;
    public AlphaPulser tooltipPulser;
    public GameObject bottomContainer;
    public EntryAnimBase bottomContainerAnim;
    public Button btnContinue;
    public Button btnNewGame;
    public Button btnLoadGame;
    public GameObject intro;
    public EntryAnimBase fadeAnim;

    /// <summary>
    /// Never cleared in this class, so the first button is auto-selected at most once per screen.
    /// </summary>
    private bool firstButtonHasBeenSelected;
    /// <summary>
    /// Once set, the bottom container cannot be re-shown by ActivateButtons, even after
    /// OnBottomAnimatedOut hides it.
    /// </summary>
    private bool buttonsHaveBeenActivated;

    /// <summary>
    /// Set true with the first selection and false by StartGame; with firstButtonHasBeenSelected
    /// staying true, Continue and New Game can start a game only once.
    /// </summary>
    private bool readyToStart;

    GamepadMouse controls;

    void OnEnable()
    {
        btnContinue.onClick.AddListener(OnClickContinue);
        btnNewGame.onClick.AddListener(OnClickNewGame);
        btnLoadGame.onClick.AddListener(OnClickLoadGame);

        if(controls == null)
        {
            controls = new GamepadMouse();
        }

        controls.UI.Submit.performed += OnSubmit;
        controls.UI.Submit.canceled += OnSubmitReleased;
        controls.UI.Enable();
    }

    void OnDisable()
    {
        controls.UI.Submit.performed -= OnSubmit;
        controls.UI.Submit.canceled -= OnSubmitReleased;
        controls.UI.Disable();

        btnContinue.onClick.RemoveListener(OnClickContinue);
        btnNewGame.onClick.RemoveListener(OnClickNewGame);
        btnLoadGame.onClick.RemoveListener(OnClickLoadGame);
    }
    void Awake()
    {
        saveGameSelector.SetActive(false);
        intro.SetActive(false);

        logoAnim.gameObject.SetActive(false);
        bottomContainer.SetActive(false);

        seedEntryAnim.gameObject.SetActive(false);


        // Hidden until CheckForSaves finds at least one user save.
        btnContinue.gameObject.SetActive(false);
    }



    void Start()
    {
        LeanTween.delayedCall(1.5f, AfterFadeIn);

        // Runs in Start before any selection can happen, so SelectFirstButton sees Continue's
        // final visibility.
        CheckForSaves();
    }

    void AfterFadeIn()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.logoStart);

        seedEntryAnim.gameObject.SetActive(true);
        seedEntryAnim.AnimateIn(DoLogoAnim);
    }
        

    void CheckForSaves()
    {
        var saves = PlayerData.GetAllUserSaves();
        if (saves.Count > 0)
        {
            btnContinue.gameObject.SetActive(true);
        }
    }
    void DoLogoAnim()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.logoAppear, 0.6f);

        logoAnim.gameObject.SetActive(true);

        logoAnim.AnimateIn(OnComplete);
    }

    void OnComplete()
    {
        seedEntryAnim.gameObject.SetActive(false);
        ActivateButtons();
        SelectFirstButton();
        runtimeBloom.ChangeBloomAtRuntime(0f, 5f);
    }


    void PulseTooltip()
    {
        tooltipPulser.StartPulse();
    }

    void Update()
    {
        // Mouse.current is null when no mouse is present; a left click anywhere both reveals and
        // selects.
        if (Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame)
        {
            ActivateButtons();
            SelectFirstButton();
        }
    }

    private void OnSubmit(InputAction.CallbackContext obj)
    {
        ActivateButtons();
    }

    private void OnSubmitReleased(InputAction.CallbackContext obj)
    {
        // Selection on Submit release is deferred to the end of the frame, after this frame's
        // input and UI processing.
        StartCoroutine(SelectFirstButtonAfterWait());
    }

    void ActivateButtons()
    {
        if (!bottomContainer.activeInHierarchy && !buttonsHaveBeenActivated)
        {
            bottomContainer.SetActive(true);
            buttonsHaveBeenActivated = true;
        }
    }

    IEnumerator SelectFirstButtonAfterWait()
    {
        yield return new WaitForEndOfFrame();

        SelectFirstButton();
    }

    void SelectFirstButton()
    {
        if (!readyToStart && !firstButtonHasBeenSelected)
        {
            firstButtonHasBeenSelected = true;
            readyToStart = true;
            // Continue is preferred when a save exists; otherwise New Game gets focus.
            EventSystem.current.SetSelectedGameObject(btnContinue.gameObject.activeSelf ? btnContinue.gameObject : btnNewGame.gameObject);
        }
    }

    void OnClickContinue()
    {
        if (readyToStart)
        {
            // The latest autosave is loaded into PlayerData before StartGame reads its version,
            // day and scene.
            PlayerData.LoadLatestAutosave();
            StartGame();
        }
    }

    void OnClickNewGame()
    {
        if (readyToStart)
        {
            PlayerData.NewGame(startingData, allPlants);
            StartGame();
        }
    }

    void OnClickLoadGame()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.settingsWhoosh);
        // Opens the save selector without checking readyToStart.
        saveGameSelector.SetActive(true);
    }

    public void StartGame()
    {
        // A version-0 save runs the migration below: all plants are cleared, then re-marked from
        // progress already made.
        if (PlayerData.instance.version == 0)
        {
            for (int i = 0; i < allPlants.plants.Length; i++)
            {
                PlayerData.instance.SetPlantNOTIdentified_OnlyUseForOldSaves(allPlants.plants[i]);
            }
            PlayerData.instance.totalPlantsIdentified = 0;
            // For example, with currentDayIndex 2 and currentVisitIndex 3, days 0 and 1 scan every
            // visit and day 2 scans only visits 0 to 2.
            for (int d = 0; d <= PlayerData.instance.currentDayIndex; d++)
            {
                int visitindex = allVisits.days[d].visits.Length;
                if (d == PlayerData.instance.currentDayIndex)
                {
                    visitindex = PlayerData.instance.currentVisitIndex;
                }

                for (int v = 0; v < visitindex; v++)
                {
                    VisitData visit = allVisits.days[d].visits[v];

                    // Random visits are skipped, and a visit counts only when its required
                    // triggers are set. Within it, a plant-required option marks its plant only if
                    // the option's triggersToSet are set.
                    if (!(visit is RandomVisitData) && PlayerData.instance.TriggersSet(visit.requiredTriggers))
                    {
                        for (int o = 0; o < visit.options.Length; o++)
                        {

                            if (visit.options[o].optionType == EventOptionType.PlantRequired && visit.options[o].plantRequired != null && PlayerData.instance.TriggersSet(visit.options[o].triggersToSet))
                            {
                                PlayerData.instance.SetPlantIdentified_OnlyUseForOldSaves(visit.options[o].plantRequired);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < allMapEntries.mapEntries.Length; i++)
            {
                MapEntry me = allMapEntries.mapEntries[i];


                // The base entry of a map entry is always scanned. A trigger-dependent entry is
                // scanned fully when its required triggers are set.
                SetPlantsIdentifiedForMapEntry(me.entry);
                for (int t = 0; t < me.triggerDependentEntries.Count; t++)
                {
                    if (PlayerData.instance.TriggersSet(me.triggerDependentEntries[t].requiredTriggers))
                    {
                        SetPlantsIdentifiedForMapEntry(me.triggerDependentEntries[t].entry);
                    }
                    else
                    {
                        // check for options

                        for (int o = 0; o < me.triggerDependentEntries[t].entry.options.Length; o++)
                        {

                            // When a dependent entry's requirements are not set, its options count
                            // only if they have a non-empty triggersToSet list that is set.
                            if (me.triggerDependentEntries[t].entry.options[o].optionType == EventOptionType.PlantRequired &&
                                me.triggerDependentEntries[t].entry.options[o].triggersToSet != null && me.triggerDependentEntries[t].entry.options[o].triggersToSet.Length > 0
                                && PlayerData.instance.TriggersSet(me.triggerDependentEntries[t].entry.options[o].triggersToSet))
                            {
                                PlayerData.instance.SetPlantIdentified_OnlyUseForOldSaves(me.triggerDependentEntries[t].entry.options[o].plantRequired);
                            }
                        }
                    }
                }

            }

            // These plants are identified by flags and triggers rather than by event options, so
            // each is checked on its own.
            if (PlayerData.instance.viewingDeviceHasBeenActivated)
            {
                PlayerData.instance.SetPlantIdentified_OnlyUseForOldSaves(redAbony);
            }

            if (PlayerData.instance.TriggerIsSet(swiftsnareUsedTrigger))
            {
                PlayerData.instance.SetPlantIdentified_OnlyUseForOldSaves(swiftsnare);
            }

            if (PlayerData.instance.TriggerIsSet(ritualCompletedTrigger))
            {
                for (int i = 0; i < ritualEndingEntry.plantsRequired.Length; i++)
                {
                    PlayerData.instance.SetPlantIdentified_OnlyUseForOldSaves(ritualEndingEntry.plantsRequired[i]);
                }
            }

            // Marks the data as upgraded, so a later StartGame on the same data skips the
            // migration.
            PlayerData.instance.version = 1;
        }


        // The main theme starts unless the current day is an epilogue or the saved scene is
        // GameOver.
        if (!allVisits.GetCurrentDay().isEpilogue && PlayerData.instance.currentScene != "GameOver")
            SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.mainTheme, 0);
       
        readyToStart = false;

        // The intro plays only for an untouched game: day 0, scene "Main", prevVisitIndex -1 and
        // hasStartedGame false. Anything else fades straight to the saved scene.
        if (PlayerData.instance.currentDayIndex == 0 && PlayerData.instance.currentScene == "Main" && PlayerData.instance.prevVisitIndex == -1 && !PlayerData.instance.hasStartedGame)
        {
            intro.SetActive(true);
        }
        else
        {
            GoToGame();
        }
        EventSystem.current.SetSelectedGameObject(null);

        // The bottom container is deactivated only once its out animation completes.
        bottomContainerAnim.AnimateOut(OnBottomAnimatedOut);
    }

    void OnBottomAnimatedOut()
    {
        bottomContainer.SetActive(false);
    }


    /// <summary>
    /// Marks the plant of each plant-required option whose triggersToSet are set.
    /// </summary>
    void SetPlantsIdentifiedForMapEntry(SingleMapEntry mapEntry)
    {
        for (int o = 0; o < mapEntry.options.Length; o++)
        {
            if (mapEntry.options[o].optionType == EventOptionType.PlantRequired && mapEntry.options[o].plantRequired != null && PlayerData.instance.TriggersSet(mapEntry.options[o].triggersToSet))
            {
                PlayerData.instance.SetPlantIdentified_OnlyUseForOldSaves(mapEntry.options[o].plantRequired);
            }
        }

    }

    void GoToGame()
    {
        fadeAnim.gameObject.SetActive(true);
        fadeAnim.AnimateOut(LoadMainScene);
    }
    /// <summary>
    /// Runs only after the fade completes, loading the scene name held in PlayerData.
    /// </summary>
    void LoadMainScene()
    {
        LoadingScreen.LoadScene(PlayerData.instance.currentScene);
    }
}
