/*
 * On Start, adds one page display under this transform for each starting page, each labelled
 * through MyEditor_Page.
 */
using UnityEngine;

public class MyEditor_StartingPages : MonoBehaviour
{
    public GameObject pagePrefab;
    public StartingData startingData;

    private void Start()
    {
        this.AddPages();
    }

    public void AddPages()
    {
        for (int i = 0; i < startingData.startingPages.Length; i++)
        {
            GameObject pageObj = GameObject.Instantiate(pagePrefab, this.transform);
            pageObj.GetComponent<MyEditor_Page>().SetPlant(startingData.startingPages[i]);
        }
    }
}
