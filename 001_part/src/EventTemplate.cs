using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Base of the older events shown on the desk: a title, labels naming the plants asked for, a plant
/// slot and one button per option that needs no plant. A plant put in the slot is checked against
/// the plant options; choosing an option resolves it and ends the event.
/// </summary>
public class EventTemplate : MonoBehaviour
{
    public GameEvent resetHintActionEvent;
    public GameObject identifiedPlantDisplayPrefab;
    public WrongPlantHandler wrongPlantHandler;
    public PlantSlot plantSlot;
    public RewardCollector rewardCollector;
    public LabelsSection labelsSection;
    public TextMeshProUGUI text_Name;
    public Button[] optionButtons;
    public Button btn_Leave;

    public bool nameCanBeActive { get; protected set; }
    public bool buttonsCanBeActive { get; protected set; }

    protected EventOption[] currentOptions;

    private UnityAction[] optionListeners;
    private bool buttonsEnabled;
    private Plant checkedPlant;

    protected virtual void OnEnable()
    {
        optionListeners = new UnityAction[optionButtons.Length];
        for (int i = 0; i < optionButtons.Length; i++)
        {
            int index = i;
            optionListeners[i] = () => OnClickOption(index);
            optionButtons[i].onClick.AddListener(optionListeners[i]);
        }

        if (btn_Leave != null)
            btn_Leave.onClick.AddListener(OnClickLeave);
    }

    protected virtual void OnDisable()
    {
        for (int i = 0; i < optionButtons.Length; i++)
            optionButtons[i].onClick.RemoveListener(optionListeners[i]);

        if (btn_Leave != null)
            btn_Leave.onClick.RemoveListener(OnClickLeave);
    }

    /// <summary>
    /// Checks a plant once when it lands in the slot, and only while the buttons are enabled.
    /// </summary>
    protected virtual void Update()
    {
        Plant plant = plantSlot.currentPlant;
        if (plant == checkedPlant)
            return;

        checkedPlant = plant;
        if (plant == null || !buttonsEnabled || currentOptions == null)
            return;

        bool anyPlantOption = false;
        for (int i = 0; i < currentOptions.Length; i++)
        {
            if (currentOptions[i].optionType != EventOptionType.PlantRequired)
                continue;

            anyPlantOption = true;
            if (currentOptions[i].plantRequired == plant.plantData || PlayerData.instance.acceptAnyPlantCheatEnabled)
            {
                OnUsedRightPlant(plant, currentOptions[i]);
                return;
            }
        }

        if (anyPlantOption)
            OnUsedWrongPlant();
    }

    /// <summary>
    /// Option buttons are shown in option order for every option that needs no plant.
    /// </summary>
    protected void DisplayEvent(string title, EventOption[] options)
    {
        gameObject.SetActive(true);

        currentOptions = options;
        checkedPlant = null;
        text_Name.text = title;
        labelsSection.UpdateDisplay(options);

        bool anyPlantOption = false;
        for (int i = 0; i < optionButtons.Length; i++)
            optionButtons[i].gameObject.SetActive(i < options.Length && options[i].optionType != EventOptionType.PlantRequired);

        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].optionType == EventOptionType.PlantRequired)
                anyPlantOption = true;
        }
        plantSlot.gameObject.SetActive(anyPlantOption);
    }

    public void EnableButtons()
    {
        SetButtonsEnabled(true);
    }

    public void DisableButtons()
    {
        SetButtonsEnabled(false);
    }

    /// <summary>
    /// The plant is recorded as identified before it leaves the slot; its rewards wait in the save
    /// until the identification popup collects them.
    /// </summary>
    public virtual void OnUsedRightPlant(Plant plant, EventOption option)
    {
        PlayerData.instance.OnPlantIdentified(plant);
        PlayerData.instance.AddPendingRewards(option);
        plantSlot.ReleaseCurrentPlant();

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);

        ResolveOption(option);
    }

    /// <summary>
    /// Subclasses give the response to a wrong plant.
    /// </summary>
    public virtual void OnUsedWrongPlant()
    {
    }

    /// <summary>
    /// Plays the option's outcome narration and achievement, collects the rewards of an option that
    /// needed no plant, and ends the event.
    /// </summary>
    public virtual void ResolveOption(EventOption option)
    {
        if (option.triggerBasedNarrations != null)
        {
            for (int i = 0; i < option.triggerBasedNarrations.Length; i++)
            {
                TriggerBasedNarration narration = option.triggerBasedNarrations[i];
                if (PlayerData.instance.TriggersSet(narration.triggers))
                {
                    NarrationHandler.AddNarration(LocalizationService.GetPhraseTranslation(narration.phrase_narration));
                    break;
                }
            }
        }

        if (!string.IsNullOrEmpty(option.achievementToUnlock))
            SteamAchievements.AwardAchievement(option.achievementToUnlock);

        if (option.optionType != EventOptionType.PlantRequired)
            rewardCollector.CollectRewards(option, transform);

        Exit();
    }

    /// <summary>
    /// dismissed is true when the player left without choosing.
    /// </summary>
    public virtual void Exit(bool dismissed = false)
    {
        nameCanBeActive = false;
        buttonsCanBeActive = false;
        currentOptions = null;

        labelsSection.Hide();
        plantSlot.ReleaseCurrentPlant();

        if (resetHintActionEvent != null)
            resetHintActionEvent.Raise();
    }

    private void SetButtonsEnabled(bool enabled)
    {
        buttonsEnabled = enabled;
        for (int i = 0; i < optionButtons.Length; i++)
            optionButtons[i].interactable = enabled;
        checkedPlant = null;
    }

    private void OnClickOption(int index)
    {
        if (!buttonsEnabled || currentOptions == null || index >= currentOptions.Length)
            return;

        ResolveOption(currentOptions[index]);
    }

    private void OnClickLeave()
    {
        if (currentOptions != null)
            Exit(true);
    }
}
