using TMPro;
using UnityEngine;

/// <summary>
/// One page of the older plant book: the plant's name above its sketch.
/// </summary>
public class PlantBookPage : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_PlantName;
    [SerializeField] private Transform sketchContainer;

    private GameObject sketch;

    public void UpdateDisplay(PlantData plantData)
    {
        text_PlantName.text = plantData.localisedPlantName;

        if (sketch != null)
            DestroyImmediate(sketch);
        sketch = Instantiate(plantData.small, sketchContainer);
    }
}
