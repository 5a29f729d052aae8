using TMPro;
using UnityEngine;

/// <summary>
/// A paper label showing a plant's name.
/// </summary>
public class PlantLabel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Label;

    public void UpdateLabel(string text)
    {
        text_Label.text = text;
    }
}
