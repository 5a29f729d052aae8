/*
 * Runs the brewing lab. It watches a set of plant slots, shows a brew button once every slot is
 * filled, and on click looks for a matching elixir recipe. A match plays the success animation and
 * a miss plays the failure one, but the outcome only takes effect when that animation fires its
 * "trigger" event. On success the plants are marked identified where the elixir allows it, the
 * elixir goes to the reward collector, the slots are emptied and the game events are raised. On
 * failure the wrong-plant handler takes over and the plants stay in place. brewingInProgress stays
 * true from the click until that trigger, and LabToggle checks it before closing the lab.
 */
using NormeRio.Localization;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Lab : MonoBehaviour
{
    #region Properties
    public GameEvent onPlantIdentified;
    public GameEvent onBrewedElixirEvent;
    public GameEvent resetHintActionEvent;
    public NarrationHandler narrationHandler;
    public Transform dreadPositionMarker;

    public SkeletonGraphic labAnimation;
    public GameObject labButton;

    [SpineAnimation]
    public string anim_Idle;
    [SpineAnimation]
    public string anim_Success;
    [SpineAnimation]
    public string anim_Failure;

    public WrongPlantHandler wrongPlantHandler;

    public RewardCollector rewardCollector;
    public AllPlantData allPlantData;

    public Button btn_CreateElixir;
    public GameObject buttonContainer;

    public bool isVisible { get; private set; }

    public EntryAnimBase[] animations;
    public EntryAnimBase[] exitAnimations;

    public PlantSlot[] plantSlots;

    public bool brewingInProgress {get; private set;}

    //private
    private bool canShowButtons;
    /// <summary>
    /// Entry returned when the outcome animation starts on track 2; the handler subscribed to it
    /// removes itself once the trigger event arrives.
    /// </summary>
    private TrackEntry trackEntry;
    /// <summary>
    /// Set by CollectElixir only on a match and read later by OnSuccessAnimComplete, so it only
    /// holds the right elixir after a successful lookup.
    /// </summary>
    private ElixirData elixirToReceive;
    #endregion

    #region public method
    void Awake()
    {
        brewingInProgress = false;
        labButton.SetActive(false);
        buttonContainer.SetActive(false);
    }

    void Start()
    {
        // Awake hid the lab button; here it comes back if player data says the lab was already
        // unlocked.
        labButton.SetActive(PlayerData.instance.labHasBeenUnlocked);
    }

    void OnEnable()
    {
        btn_CreateElixir.onClick.AddListener(OnClickCreateElixir);
    }

    void OnDisable()
    {
        btn_CreateElixir.onClick.RemoveListener(OnClickCreateElixir);
    }

    public void SetVisible(bool _isVisible)
    {
        isVisible = _isVisible;
    }

    public void OnLabUnlocked()
    {
        NarrationHandler.AddNarration(LocalizationService.GetPhraseTranslation("narration_lab"));

        PlayerData.instance.labHasBeenUnlocked = true;

        labButton.SetActive(true);

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);
    }

    void OnClickCreateElixir()
    {
        // Clicks while any slot is empty do nothing.
        if (AllSlotsOccupied())
        {
            brewingInProgress = true;

            if (CollectElixir())
            {
                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.elixirSuccess);
                // The handler waits for a named event inside the animation, not for the
                // animation's end.
                trackEntry = labAnimation.AnimationState.SetAnimation(2, anim_Success, false);
                trackEntry.Event += OnSuccessAnimComplete;
            }
            else
            {
                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.elixirFailure);
                trackEntry = labAnimation.AnimationState.SetAnimation(2, anim_Failure, false);
                trackEntry.Event += OnFailAnimComplete;
            }

            // The buttons animate out at once. canShowButtons is left true, so Update does not
            // bring them back while the slots stay filled.
            HideButtons();
        }
    }

    void OnSuccessAnimComplete(TrackEntry trackEntry, Spine.Event e)
    {
        // Other Spine events from the same animation are ignored, and the handler stays subscribed
        // until this one fires.
        if (e.Data.Name == "trigger")
        {
            if (elixirToReceive.plantsShouldBeConsideredIdentified)
            {
                for (int i = 0; i < plantSlots.Length; i++)
                {
                    PlayerData.instance.OnPlantIdentified(plantSlots[i].currentPlant);
                }
            }

            trackEntry.Event -= OnSuccessAnimComplete;
            rewardCollector.CollectPlant(elixirToReceive);

            EmptyAllSlots();

            SteamAchievements.AwardAchievement("MasterBrewer");

            onPlantIdentified.Raise();
            onBrewedElixirEvent.Raise();
            resetHintActionEvent.Raise();

            brewingInProgress = false;
        }
    }

    void OnFailAnimComplete(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == "trigger")
        {
            trackEntry.Event -= OnFailAnimComplete;

            wrongPlantHandler.OnWrongRecipe(dreadPositionMarker);

            // The slots stay filled after a failed brew, so clearing this flag makes Update show
            // the buttons again on the next frame for another attempt.
            canShowButtons = false;
            brewingInProgress = false;
        }
    }

    bool CollectElixir()
    {
        for (int i = 0; i < allPlantData.elixirs.Count; i++)
        {
            // This reads the first three slots, so plantSlots must hold at least three; the first
            // elixir in list order whose recipe accepts them wins.
            bool isCorrect = allPlantData.elixirs[i].RecipeIsCorrect(plantSlots[0].currentPlant.plantData, plantSlots[1].currentPlant.plantData, plantSlots[2].currentPlant.plantData);

            if (isCorrect)
            {
                elixirToReceive = allPlantData.elixirs[i];
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// canShowButtons records the last slot state, so the show and hide animations and sounds run
    /// once per change in slot fill, not every frame.
    /// </summary>
    void Update()
    {
        if (AllSlotsOccupied())
        {
            if (!canShowButtons)
            {
                ShowButtons();
                canShowButtons = true;
            }
        }
        else
        {
            if (canShowButtons)
            {
                HideButtons();
                canShowButtons = false;
            }
        }
    }

    /// <summary>
    /// Returns true for an empty plantSlots array.
    /// </summary>
    public bool AllSlotsOccupied()
    {
        for (int i = 0; i < plantSlots.Length; i++)
        {
            if (plantSlots[i].isOccupied == false)
                return false;
        }

        return true;
    }

    public void EmptyAllSlots()
    {
        for (int i = 0; i < plantSlots.Length; i++)
        {
            plantSlots[i].ReleaseCurrentPlant();
        }
    }

    void ShowButtons()
    {
        buttonContainer.SetActive(true);

        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].AnimateIn();
        }

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.woodScrape);
    }

    /// <summary>
    /// Unlike ShowButtons, this leaves the container object active and only runs the exit
    /// animations.
    /// </summary>
    void HideButtons()
    {
        for (int i = 0; i < exitAnimations.Length; i++)
        {
            exitAnimations[i].AnimateOut();
        }

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.woodScrape);
    }
    #endregion
}
