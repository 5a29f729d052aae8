/*
 * Sets the text of its item-name label.
 */
using TMPro;
using UnityEngine;

public class ItemRequiredLabel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_ItemName;

    public void SetText(string text)
    {
        text_ItemName.text = text;
    }
}
