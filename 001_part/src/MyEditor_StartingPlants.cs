/*
 * On Start, adds one plant display under this transform for each starting plant. The one-argument
 * SetPlant is used, so no received-at labels appear.
 */
using UnityEngine;

public class MyEditor_StartingPlants : MonoBehaviour
{
    public GameObject plantPrefab;
    public StartingData startingData;

    private void Start()
    {
        this.AddPlants();
    }

    public void AddPlants()
    {
        for (int i = 0; i < startingData.startingPlants.Length; i++)
        {
            GameObject plantObj = GameObject.Instantiate(plantPrefab, this.transform);
            plantObj.GetComponent<MyEditor_Plant>().SetPlant(startingData.startingPlants[i]);
        }
    }
}
