/*
 * One term in the item book's index: a title plus one button per item that mentions the term, with
 * each button bound to the book and its item.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class IndexEntry : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Title;
    [SerializeField] private Transform itemContainer;
    [SerializeField] private ItemIndexButton prefab_ItemButton;

    public void SetText(string text)
    {
        text_Title.text = text;
    }

    public void AddItems(ItemBook itemBook, List<ItemData> itemsData)
    {
        for (int i = 0; i < itemsData.Count; i++)
        {
            ItemIndexButton button = Instantiate(prefab_ItemButton, itemContainer);
            button.SetItemData(itemBook, itemsData[i]);
        }
    }
}
