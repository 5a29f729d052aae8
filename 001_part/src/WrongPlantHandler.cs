using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// The older shop's response to a mistake with plants: a line of narration and dread earned where
/// the mistake happened.
/// </summary>
public class WrongPlantHandler : MonoBehaviour
{
    [SerializeField] private RewardCollector rewardCollector;
    [SerializeField] private int dreadPerMistake = 1;

    public void OnWrongPlantUsed(PlantSlot plantSlot, string narration)
    {
        OnMistake(plantSlot.transform, narration);
    }

    /// <summary>
    /// The narration names the plant the first plant option needs, unless that option hides it.
    /// </summary>
    public void OnWrongPlantUsed(PlantSlot plantSlot, EventOption[] options, string narration)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].optionType != EventOptionType.PlantRequired) continue;
            narration = narration.Replace("<PlantName>", options[i].displayPlantName ? options[i].plantRequired.localisedPlantName : "???");
            break;
        }
        OnMistake(plantSlot.transform, narration);
    }

    public void OnWrongRecipe(Transform dreadPosition)
    {
        OnMistake(dreadPosition, LocalizationService.GetPhraseTranslation("narration_mistake"));
    }

    /// <summary>
    /// Any wrong shrine offering costs one mistake, however many of its plants were right.
    /// </summary>
    public void OnWrongShrinePlants(Transform dreadPosition, int correctPlants)
    {
        OnMistake(dreadPosition, LocalizationService.GetPhraseTranslation("narration_mistake"));
    }

    private void OnMistake(Transform dreadPosition, string narration)
    {
        NarrationHandler.AddNarration(narration);
        rewardCollector.EarnDread(dreadPerMistake, dreadPosition);
    }
}
