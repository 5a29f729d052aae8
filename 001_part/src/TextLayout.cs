/*
 * Sets the string shown by a TextMeshPro UI text.
 */
using UnityEngine;
using TMPro;

public class TextLayout : MonoBehaviour
{
    public TextMeshProUGUI text;

    public void SetText(string str)
    {
        text.text = str;
    }
}
