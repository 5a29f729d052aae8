/*
 * On Start, adds one desk item display for each starting item, passing day and visit index 0 as
 * the lowest point in time.
 */
using UnityEngine;

public class MyEditor_StartingItems : MonoBehaviour
{
    public GameObject deskItemPrefab;
    public StartingData startingData;

    private void Start()
    {
        this.AddItems();
    }

    public void AddItems()
    {
        for (int i = 0; i < startingData.startingItems.Length; i++)
        {
            GameObject obj = GameObject.Instantiate(deskItemPrefab, this.transform);
            obj.GetComponent<MyEditor_DeskItem>().SetItem(startingData.startingItems[i], 0, 0);
        }
    }
}
