using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

/// <summary>
/// The text page of an item in the notebook: its name and description. Index terms marked
/// "&lt;index:id&gt;word&lt;/index&gt;" are underlined, and in the book each gets a button that jumps
/// to the term's index page.
/// </summary>
public class ItemBookPageLeft : MonoBehaviour
{
    private const string IndexTagPattern = @"<index:([^>]+)>(.*?)</index>";

    [SerializeField] private TextMeshProUGUI text_Title;
    [SerializeField] private TextMeshProUGUI text_Description;
    [SerializeField] private Transform indexButtonContainer;
    [SerializeField] private InlineIndexButton prefab_IndexButton;

    public void BuildPage(ItemData itemData)
    {
        BuildPage(itemData, null, null);
    }

    /// <summary>
    /// Without an index and book, as in the new-page popup, the terms are underlined only.
    /// </summary>
    public void BuildPage(ItemData itemData, BookIndex index, ItemBook itemBook)
    {
        text_Title.text = itemData.itemName.GetLocalizedString();

        string description = itemData.itemDescription1.GetLocalizedString();
        if (!itemData.itemDescription2.IsEmpty)
            description += "\n\n" + itemData.itemDescription2.GetLocalizedString();

        if (index != null && itemBook != null)
        {
            foreach (Match match in Regex.Matches(description, IndexTagPattern))
            {
                InlineIndexButton button = Instantiate(prefab_IndexButton, indexButtonContainer);
                button.SetItemData(itemBook, index.GetTerm(match.Groups[1].Value));
            }
        }

        text_Description.text = Regex.Replace(description, IndexTagPattern, "<u>$2</u>");
    }
}
