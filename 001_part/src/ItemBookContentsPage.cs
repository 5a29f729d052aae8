/*
 * Fills one contents page with a button for each owned item-book page, reading item IDs from the
 * current save and stacking the buttons into the serialized columns, fifteen per column.
 */
using UnityEngine;

public class ItemBookContentsPage : MonoBehaviour
{
    [SerializeField]
    AllItems allItems;

    [SerializeField]
    RectTransform[] columns;

    [SerializeField]
    ItemContentsButton itemContentsButtonPrefab;

    const int BUTTONS_PER_COLUMN = 15;

    public int itemsPerPage => columns.Length * BUTTONS_PER_COLUMN;

    public void BuildPage(ItemBook itemBook, int contentsPageNumber)
    {
        int count = 0;
        int column = 0;
        // Pages are numbered from one: with three columns a page holds 45 items, so page 2 starts
        // at index 45.
        int start = (contentsPageNumber - 1) * itemsPerPage;
        int end = Mathf.Min(PlayerData.currentSave.itemBookPagesOwned.Count, start + itemsPerPage);
        for (int i = start; i < end; i++)
        {
            ItemData data = allItems.GetItemByID(PlayerData.currentSave.itemBookPagesOwned[i]);
            Instantiate(itemContentsButtonPrefab, columns[column]).SetItemData(itemBook, data);

            count++;
            if (count >= BUTTONS_PER_COLUMN)
            {
                column++;
                count = 0;
            }
        }
    }
}
