/*
 * Builds the display of one reward set as child objects: a plant entry for each reward plant, a
 * page for each book page and a desk item for each item, in that order. Plants are set without a
 * day or visit, so they show no received-at labels, while desk items get the indices passed in.
 * AddRewards can be called more than once on the same object, and each call appends.
 */
using UnityEngine;


public class MyEditor_Rewards : MonoBehaviour
{
    public GameObject plantPrefab;
    public GameObject pagePrefab;
    public GameObject deskItemPrefab;
    
    public void AddRewards(EventReward rewardData, int dayIndex, int visitIndex)
    {
        for (int i = 0; i < rewardData.plants.Length; i++)
        {
            GameObject plantObj = GameObject.Instantiate(plantPrefab, this.transform);
            plantObj.GetComponent<MyEditor_Plant>().SetPlant(rewardData.plants[i]);
        }

        for (int i = 0; i < rewardData.plant_BookPages.Length; i++)
        {
            this.AddPage(rewardData.plant_BookPages[i]);
        }

        for (int i = 0; i < rewardData.deskItems.Length; i++)
        {
            this.AddItem(rewardData.deskItems[i], dayIndex, visitIndex);
        }
    }


    public void AddPage(PlantData plantData)
    {
        GameObject obj = GameObject.Instantiate(pagePrefab, this.transform);
        obj.GetComponent<MyEditor_Page>().SetPlant(plantData);
    }

    public void AddItem(ItemData itemData, int dayIndex, int visitIndex)
    {
        GameObject obj = GameObject.Instantiate(deskItemPrefab, this.transform);
        obj.GetComponent<MyEditor_DeskItem>().SetItem(itemData, dayIndex, visitIndex);
    }
}
