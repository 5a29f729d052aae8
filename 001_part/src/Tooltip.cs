using UnityEngine;
using TMPro;

public class Tooltip : MonoBehaviour
{
    public TextMeshProUGUI text_Tooltip;

    /// <summary>
    /// Replaces the whole tooltip text on each call.
    /// </summary>
    public void SetText(string text)
    {
        text_Tooltip.text = text;
    }
}
