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
