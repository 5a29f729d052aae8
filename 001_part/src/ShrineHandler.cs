/*
 * Runs a multi-slot offering. Init stores the ending entry and shows the panel, Update shows the
 * OK button only while every slot holds something, and pressing OK checks the required plants
 * against the slots. On success each slotted plant is recorded as identified, the identified event
 * is raised, the ending handler is told, the slots are emptied and the panel hides. Otherwise the
 * wrong-plant handler is given the count of required plants that were found.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShrineHandler : MonoBehaviour
{
    public GameEvent onPlantIdentified;

    public WrongPlantHandler wrongPlantHandler;

    public PlantSlot[] plantSlots;

    public Button btn_OK;

    public EndingHandler endingHandler;

    /// <summary>
    /// Set by Init; the checks run on OK read its plantsRequired.
    /// </summary>
    private EndingEntry endingEntry;

    /// <summary>
    /// Last button visibility applied, so Update toggles the OK button only when that changes.
    /// </summary>
    bool canShowButtons;

    private void Awake()
    {
        // Starts hidden until Init activates it.
        gameObject.SetActive(false);

        btn_OK.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Subscribing on enable and removing on disable keeps one listener per activation.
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
    }

    void OnClickOK()
    {
        // Clicks made while any slot is empty do nothing.
        if (AllSlotsOccupied())
        {
            if (AllPlantsCorrect())
            {
                for (int i = 0; i < plantSlots.Length; i++)
                {
                    PlayerData.instance.OnPlantIdentified(plantSlots[i].currentPlant);
                }

                onPlantIdentified.Raise();

                endingHandler.CorrectPlantsTriggered();

                EmptyAllSlots();
                gameObject.SetActive(false);

                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);
            }
            else
            {
                // Example: three required plants with two of them slotted passes 2.
                wrongPlantHandler.OnWrongShrinePlants(btn_OK.transform, CorrectPlants());
            }
        }
    }

    bool AllPlantsCorrect()
    {
        // Checks membership, not order; each required plant only needs to appear in some slot.
        for (int i = 0; i < endingEntry.plantsRequired.Length; i++)
        {
            if (RequiredPlantIsInASlot(endingEntry.plantsRequired[i]) == false)
            {
                return false;
            }
        }

        return true;
    }

    int CorrectPlants()
    {
        int correct = 0;

        for (int i = 0; i < endingEntry.plantsRequired.Length; i++)
        {
            if (RequiredPlantIsInASlot(endingEntry.plantsRequired[i]))
            {
                correct++;
            }
        }

        return correct;
    }

    bool RequiredPlantIsInASlot(PlantData plantData)
    {
        for (int i = 0; i < plantSlots.Length; i++)
        {
            // With the cheat on, any required plant counts as present whenever there is at least
            // one slot.
            if (plantSlots[i].currentPlant.plantData == plantData || PlayerData.instance.acceptAnyPlantCheatEnabled)
            {
                return true;
            }
        }

        return false;

    }

    bool AllSlotsOccupied()
    {
        for (int i = 0; i < plantSlots.Length; i++)
        {
            if (plantSlots[i].isOccupied == false)
            {
                return false;
            }
        }

        return true;
    }

    void EmptyAllSlots()
    {
        for (int i = 0; i < plantSlots.Length; i++)
        {
            plantSlots[i].ReleaseCurrentPlant();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (AllSlotsOccupied()) // looking for correct combos takes time, just check that all slots are full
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

    void ShowButtons()
    {
        btn_OK.gameObject.SetActive(true);
    }

    void HideButtons()
    {
        btn_OK.gameObject.SetActive(false);
    }
}
