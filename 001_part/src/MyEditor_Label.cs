using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A line of text in the story-data viewer.
/// </summary>
public class MyEditor_Label : MonoBehaviour
{
    [SerializeField] private Text text;

    public void SetText(string str)
    {
        text.text = str;
    }

    public void SetColour(Color colour)
    {
        text.color = colour;
    }
}
