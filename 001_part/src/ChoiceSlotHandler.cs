using NormeRio.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ending step where the player chooses one of several plants for a single slot. The chosen plant is
/// recorded as identified, so the continuations that follow can branch on which one it was.
/// </summary>
public class ChoiceSlotHandler : MonoBehaviour
{
    public GameEvent onPlantIdentified;
    public WrongPlantHandler wrongPlantHandler;
    public PlantSlot plantSlot;
    public Button btn_OK;
    public PlantLabel[] labels;
    public EndingHandler endingHandler;

    private EndingEntry endingEntry;

    private void Awake()
    {
        gameObject.SetActive(false);
        btn_OK.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        btn_OK.onClick.AddListener(OnClickOK);
    }

    private void OnDisable()
    {
        btn_OK.onClick.RemoveListener(OnClickOK);
    }

    /// <summary>
    /// One label per choice; labels beyond the number of choices are hidden.
    /// </summary>
    public void Init(EndingEntry _endingEntry)
    {
        endingEntry = _endingEntry;
        gameObject.SetActive(true);

        for (int i = 0; i < labels.Length; i++)
        {
            bool used = i < endingEntry.plantsRequired.Length;
            labels[i].gameObject.SetActive(used);
            if (used)
                labels[i].UpdateLabel(endingEntry.plantsRequired[i].localisedPlantName);
        }
    }

    private void Update()
    {
        btn_OK.gameObject.SetActive(plantSlot.isOccupied);
    }

    private void OnClickOK()
    {
        if (!plantSlot.isOccupied)
            return;

        Plant plant = plantSlot.currentPlant;
        if (IsAChoice(plant.plantData))
        {
            PlayerData.instance.OnPlantIdentified(plant);
            onPlantIdentified.Raise();

            plantSlot.ReleaseCurrentPlant();
            gameObject.SetActive(false);

            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);
            endingHandler.CorrectPlantsTriggered();
        }
        else
        {
            wrongPlantHandler.OnWrongPlantUsed(plantSlot, LocalizationService.GetPhraseTranslation("narration_time_pressing"));
        }
    }

    private bool IsAChoice(PlantData plantData)
    {
        if (PlayerData.instance.acceptAnyPlantCheatEnabled)
            return true;

        for (int i = 0; i < endingEntry.plantsRequired.Length; i++)
        {
            if (endingEntry.plantsRequired[i] == plantData)
                return true;
        }

        return false;
    }
}
