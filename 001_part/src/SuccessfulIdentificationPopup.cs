/*
 * Shows the result of an identification. Init fills in the name and title, instantiates the
 * plant's large model, shows the rewards and labels the button, and then animates in by driving
 * the material's _Progress from 0 to 1. Collect is accepted only after the animation ends.
 * Collecting hands the option's rewards to the RewardCollector, animates _Progress back to 0, and
 * destroys the popup, possibly adding a narration line first.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;


using TMPro;

using NormeRio.Localization;

public class SuccessfulIdentificationPopup : MonoBehaviour
{
    public GameObject mainContainer;
    public TextMeshProUGUI text_PlantName;
    public TextMeshProUGUI text_Identified;

    public SwitchableButton button_Collect;
    public TextMeshProUGUI text_Collect;
    public TextMeshProUGUI text_Collect_Switch;

    public GameObject rewardsText;
    public RewardSection rewardsSection;
    private RewardCollector rewardCollector;

    private EventOption option;

    public RawImage image_RT;
    public Transform plantContainer;

    public GameObject plantSection;

    private Plant plantUsed;

    private float time = 2.7f;

    private bool canClickCollect;

    private PlayerInput playerInput;
    private InputAction submitAction;

    private void Awake()
    {
        // Works on a copy of the material, so setting _Progress on this popup does not change
        // other images sharing the material.
        image_RT.material = Instantiate(image_RT.material);
        image_RT.material.SetFloat("_Progress", 0);

        plantSection.SetActive(false);

        rewardCollector = FindObjectOfType<RewardCollector>();
    }

    /// <summary>
    /// The character argument is ignored; this forwards to the two-argument Init.
    /// </summary>
    public void Init (Plant plant, EventOption _option, CharacterData character)
    {
        Init(plant, _option);
    }

    public void Init(Plant plant, EventOption _option)
    {
        plantUsed = plant;

        option = _option;

        gameObject.SetActive(true);
        GameObject plantFound = Instantiate(option.plantRequired.large, plantContainer);

        // For an elixir, the model's Liquid component is disabled.
        if(option.plantRequired is ElixirData)
        {
            plantFound.GetComponentInChildren<Liquid>().enabled = false;
        }

        text_PlantName.text = option.plantRequired.localisedPlantName;

        if (option.plantRequired is ElixirData)
        {
            text_Identified.text = LocalizationService.GetPhraseTranslation("elixir_identified");
        }
        else
        {
            text_Identified.text = LocalizationService.GetPhraseTranslation("plant_identified");
        }

        rewardsSection.UpdateRewardDisplay(option.rewards);

        // With no desk items, plants or book pages to give, the button reads "ok" and the rewards
        // text is hidden.
        if (!RewardsExist(option.rewards))
        {
            text_Collect.text = LocalizationService.GetPhraseTranslation("ok");
            rewardsText.SetActive(false);
        }
        else
        {
            text_Collect.text = LocalizationService.GetPhraseTranslation("collect");
        }

        AnimateIn();
    }

    /// <summary>
    /// Rewards exist if any of the three arrays is non-empty.
    /// </summary>
    bool RewardsExist(EventReward rewards)
    {
        if (rewards.deskItems.Length > 0) return true;
        if (rewards.plants.Length > 0) return true;
        if (rewards.plant_BookPages.Length > 0) return true;

        return false;
    }

    void PrepareToAnimate()
    {
        image_RT.gameObject.SetActive(true);
        // Moves the content 10000 units off to the side while the render-texture image plays the
        // transition. OnAnimatedIn moves it back to x 0 and hides the image.
        Vector3 pos = mainContainer.transform.localPosition;
        pos.x = 10000f;
        mainContainer.transform.localPosition = pos;
    }

    void AnimateIn()
    {
        PrepareToAnimate();

        plantSection.SetActive(true);

        image_RT.material.SetFloat("_Progress", 0);
        // Runs 0 to 1 over 2.7 seconds with cubic easing; completing it enables Collect.
        LeanTween.value(gameObject, 0f, 1f, time).setEase(LeanTweenType.easeInOutCubic).setOnUpdate(OnUpdateVal).setOnComplete(OnAnimatedIn);

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.fieryWhoosh, volume: 0.5f);
    }

    void AnimateInSecondary()
    {
    }

    void OnAnimatedIn()
    {
        image_RT.gameObject.SetActive(false);
        Vector3 pos = mainContainer.transform.localPosition;
        pos.x = 0;
        mainContainer.transform.localPosition = pos;

        canClickCollect = true;
    }

    void OnUpdateVal(float val)
    {
        image_RT.material.SetFloat("_Progress", val);
    }

    void AnimateOut()
    {
        PrepareToAnimate();
        // Plays the reverse, 1 to 0, over one second with default easing; completing it destroys
        // the popup.
        LeanTween.value(gameObject, 1f, 0f, 1f).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.fieryWhoosh, volume: 0.5f);
    }

    void OnComplete()
    {
        // The label narration is added only if the player has never labelled and prevVisitIndex is
        // exactly 3.
        if (!PlayerData.instance.hasLabelled && PlayerData.instance.prevVisitIndex == 3)
        {
            NarrationHandler.AddNarration(LocalizationService.GetPhraseTranslation("narration_labels"));
        }
        Destroy(gameObject);
    }

    void OnEnable()
    {
        button_Collect.button.onClick.AddListener(OnClickCollect);
    }

    void OnDisable()
    {
        button_Collect.button.onClick.RemoveListener(OnClickCollect);
    }

    /// <summary>
    /// Routes a submit input through the same collect path as a click.
    /// </summary>
    void OnSubmit(InputAction.CallbackContext obj)
    {
        OnClickCollect();
    }

    void OnClickCollect()
    {
        // Clicks before the animation has finished are ignored.
        if (!canClickCollect) return;

        // Removing the listener and clearing canClickCollect keep the rewards from being collected
        // twice.
        button_Collect.button.onClick.RemoveListener(OnClickCollect);

        // Repeats the lookup in case none was found in Awake.
        if (rewardCollector == null)
        {
            rewardCollector = FindObjectOfType<RewardCollector>();
        }

        rewardCollector.CollectRewards(option, button_Collect.gameObject.transform);

        AnimateOut();

        canClickCollect = false;
    }

}
