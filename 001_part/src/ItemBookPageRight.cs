using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sketch page of an item that takes a whole spread in the notebook.
/// </summary>
public class ItemBookPageRight : MonoBehaviour
{
    [SerializeField] private Image image_Sketch;

    public void BuildPage(ItemData itemData)
    {
        image_Sketch.sprite = itemData.sketch;
        image_Sketch.SetNativeSize();
    }
}
