/*
 * Lists every plant in allPlantData as a button. Clicking one calls UpdatePlant on the
 * MyEditor_Plant that opened this selector, and UpdatePlant also destroys the selector. SetPlant
 * must be called first, since it both sets the target and creates the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyEditor_PlantSelector : MonoBehaviour
{
    public Transform container;
    public GameObject plantButtonPrefab;
    public AllPlantData allPlantData;
    
    private MyEditor_Plant plantToChange;
    

    public void SetPlant(MyEditor_Plant plant)
    {
        this.plantToChange = plant;
        this.AddAllPlants();
    }
    private void AddAllPlants()
    {
        for (int i = 0; i < allPlantData.plants.Length; i++)
        {
            AddPlantNameButton(allPlantData.plants[i]);
        }
    }
    private void AddPlantNameButton(PlantData plantData)
    {
        GameObject newButtonObj = GameObject.Instantiate(this.plantButtonPrefab, container);
        newButtonObj.GetComponent<MyEditor_Label>().SetText(plantData.plantName);
        // The lambda captures this call's plantData parameter, so each button keeps its own plant.
        newButtonObj.GetComponent<Button>().onClick.AddListener(() => { this.OnClickNewPlant(plantData); });
    }
    private void OnClickNewPlant(PlantData newPlantData)
    {
        this.plantToChange.UpdatePlant(newPlantData);
    }
}
