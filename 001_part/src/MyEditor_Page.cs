/*
 * Fills a page entry's label with the plant name and the second underscore-separated part of its
 * large sprite's name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MyEditor_Page : MonoBehaviour
{
    public Image image_Page;
    public Text text_PlantName;

    public void SetPlant(PlantData plantData)
    {
        text_PlantName.text = plantData.plantName + " - " + plantData.large.name.Split('_')[1];
    }
}
