using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// A plant of the older shop: its ID, phrase key and the small (shelf) and large (display) models.
/// </summary>
[CreateAssetMenu(menuName = ("Data/PlantData"))]
public class PlantData : ScriptableObject
{
    public int plantID;
    /// <summary>
    /// The phrase key of the name; shown as is in the story-data viewer.
    /// </summary>
    public string plantName;
    public GameObject small;
    public GameObject large;

    public string localisedPlantName => LocalizationService.GetPhraseTranslation(plantName);
}
