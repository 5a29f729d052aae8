using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the events whose name plate and buttons are shown by a ButtonContainerActiveHandler: the
/// event says when its name and buttons may show, and the handler turns the buttons on and off
/// through it. The older event panel lives here too: a title, a Leave button, a plant slot that
/// answers the options needing a plant, and a button for each option that needs none.
/// </summary>
public abstract class EventTemplate : CharacterAndMapEventBase
{
    public TextMeshProUGUI text_Title;
    public Button btn_Leave;
    public Button[] optionButtons = new Button[0];
    public PlantSlot plantSlot;
    public WrongPlantHandler wrongPlantHandler;
    public GameObject identifiedPlantDisplayPrefab;
    public GameEvent resetHintActionEvent;

    public bool nameCanBeActive { get; protected set; }
    public bool buttonsCanBeActive { get; protected set; }

    private EventOption[] currentOptions;

    public void EnableButtons()
    {
        ShowButtons();
    }

    public void DisableButtons()
    {
        HideButtons();
    }

    /// <summary>
    /// Shows the panel with its title. Option button i answers option i when that option needs no
    /// plant; the others are hidden.
    /// </summary>
    protected void DisplayEvent(string title, EventOption[] options)
    {
        currentOptions = options;
        gameObject.SetActive(true);
        text_Title.text = title;
        btn_Leave.onClick.AddListener(OnClickLeave);

        for (int i = 0; i < optionButtons.Length; i++)
        {
            bool used = i < options.Length && options[i].optionType == EventOptionType.None;
            optionButtons[i].gameObject.SetActive(used);
            optionButtons[i].onClick.RemoveAllListeners();
            if (used)
            {
                EventOption option = options[i];
                Button button = optionButtons[i];
                button.onClick.AddListener(() => OnClickOption(option, button));
            }
        }
    }

    /// <summary>
    /// A plant in the slot is checked while the buttons show: the first option needing that plant
    /// is resolved; a plant no option needs is refused.
    /// </summary>
    protected virtual void Update()
    {
        if (currentOptions == null || !buttonsCanBeActive || plantSlot == null || !plantSlot.isOccupied) return;

        Plant plant = plantSlot.currentPlant;
        for (int i = 0; i < currentOptions.Length; i++)
        {
            EventOption option = currentOptions[i];
            if (option.optionType == EventOptionType.PlantRequired &&
                (option.plantRequired == plant.plantData || PlayerData.instance.acceptAnyPlantCheatEnabled))
            {
                OnUsedRightPlant(plant, option);
                return;
            }
        }
        OnUsedWrongPlant();
    }

    /// <summary>
    /// The plant is identified and leaves the slot. Its option's rewards wait in the save until the
    /// identification popup collects them.
    /// </summary>
    public virtual void OnUsedRightPlant(Plant plant, EventOption option)
    {
        PlayerData.instance.OnPlantIdentified(plant);
        plantSlot.ReleaseCurrentPlant();
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);
        resetHintActionEvent.Raise();
        ResolveOption(option);
    }

    /// <summary>
    /// No option is answered, so the panel waits for another plant.
    /// </summary>
    public virtual void OnUsedWrongPlant()
    {
    }

    /// <summary>
    /// An option is answered once: the buttons close, its triggers and rewards are kept as pending
    /// in the save, and its outcome text is narrated.
    /// </summary>
    public virtual void ResolveOption(EventOption option)
    {
        currentOptions = null;
        buttonsCanBeActive = false;
        PlayerData.instance.AddPendingRewards(option);
        if (!string.IsNullOrEmpty(option.outcomeText)) NarrationHandler.AddNarration(option.outcomeText);
        PlayerData.Autosave();
    }

    /// <summary>
    /// Closes the panel's buttons and sends any plant in the slot home; a dismissed panel closes
    /// without the Leave click sound.
    /// </summary>
    public virtual void Exit(bool dismissed = false)
    {
        btn_Leave.onClick.RemoveListener(OnClickLeave);
        currentOptions = null;
        nameCanBeActive = false;
        buttonsCanBeActive = false;
        if (plantSlot != null) plantSlot.ReleaseCurrentPlant();
        if (!dismissed) SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.buttonClick);
    }

    private void OnClickLeave()
    {
        Exit();
    }

    /// <summary>
    /// An option needing no plant gives its rewards at once.
    /// </summary>
    private void OnClickOption(EventOption option, Button button)
    {
        ResolveOption(option);
        FindObjectOfType<RewardCollector>().CollectRewards(option, button.transform);
    }
}
