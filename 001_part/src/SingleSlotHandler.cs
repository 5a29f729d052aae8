/*
 * Single-slot version of the shrine check. Init stores the ending entry, shows the panel and
 * labels the slot with the required item's localised name, and turns the slot elixir-only when
 * that item is an ElixirData. Update shows OK while the slot is occupied, and OK compares the
 * slotted plant's data with the required one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NormeRio.Localization;

public class SingleSlotHandler : MonoBehaviour
{
    public GameEvent onPlantIdentified;

    public WrongPlantHandler wrongPlantHandler;

    public PlantSlot plantSlot;

    public Button btn_OK;

    public PlantLabel label;

    public EndingHandler endingHandler;

    private EndingEntry endingEntry;

    /// <summary>
    /// Tracks the last visibility set, so the button is toggled only on a change.
    /// </summary>
    bool canShowButtons;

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

    public void Init(EndingEntry _endingEntry)
    {
        endingEntry = _endingEntry;
        gameObject.SetActive(true);

        // Otherwise the slot keeps its existing plant and elixir settings.
        if (endingEntry.plantRequired is ElixirData) {
            plantSlot.allowsElixirs = true;
            plantSlot.allowsPlants = false;
            plantSlot.SetSlotType(true);
        }

        label.UpdateLabel(endingEntry.plantRequired.localisedPlantName);
    }

    void OnClickOK()
    {
        if (plantSlot.isOccupied)
        {
            // The reference is taken before ReleaseCurrentPlant, so the plant can still be
            // reported as identified afterwards.
            Plant p = plantSlot.currentPlant;

            if (endingEntry.plantRequired == plantSlot.currentPlant.plantData || PlayerData.instance.acceptAnyPlantCheatEnabled)
            {
                endingHandler.CorrectPlantsTriggered();

                plantSlot.ReleaseCurrentPlant();
                gameObject.SetActive(false);

                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);
                PlayerData.instance.OnPlantIdentified(p);
                onPlantIdentified.Raise();
            }
            else
            {
                // This branch does not release the slot itself; the wrong-plant handler gets the
                // slot and a localised narration line.
                wrongPlantHandler.OnWrongPlantUsed(plantSlot, LocalizationService.GetPhraseTranslation("narration_time_pressing"));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(plantSlot.isOccupied)
        {
            if(!canShowButtons)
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

    void ShowButtons()
    {
        btn_OK.gameObject.SetActive(true);
    }

    void HideButtons()
    {
        btn_OK.gameObject.SetActive(false);
    }
}
