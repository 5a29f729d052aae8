using TMPro;
using UnityEngine;

/// <summary>
/// One line of the notebook's contents page; clicking turns to the item's page.
/// </summary>
public class ItemContentsButton : ButtonClickHandler
{
    [SerializeField] private TextMeshProUGUI text_ItemName;

    private ItemBook itemBook;
    private ItemData itemData;

    public void SetItemData(ItemBook itemBook, ItemData itemData)
    {
        this.itemBook = itemBook;
        this.itemData = itemData;
        text_ItemName.text = itemData.itemName.GetLocalizedString();
    }

    protected override void OnClick()
    {
        itemBook.GoToItemPage(itemData);
    }
}
