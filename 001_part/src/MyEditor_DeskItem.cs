using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A desk item in the story-data viewer, followed by the map events it leads to, checked against the
/// day and visit it is received at.
/// </summary>
public class MyEditor_DeskItem : MonoBehaviour
{
    [SerializeField] private Text text_ItemName;

    public void SetItem(ItemData itemData, int dayIndex, int visitIndex)
    {
        text_ItemName.text = itemData.name;

        MyEditor editor = FindObjectOfType<MyEditor>();

        if (!string.IsNullOrWhiteSpace(itemData.leadsToGridRef))
            editor.AddMapEntriesFromGridRef(transform, itemData.leadsToGridRef, dayIndex, visitIndex);

        if (itemData.secondaryGridRefs != null)
        {
            for (int i = 0; i < itemData.secondaryGridRefs.Length; i++)
                editor.AddMapEntriesFromGridRef(transform, itemData.secondaryGridRefs[i], dayIndex, visitIndex);
        }
    }
}
