using UnityEngine;

/// <summary>
/// Class to write down how a label is customized, so that we can save it to the save file.
/// </summary>
[System.Serializable]
public class SavedLabel
{
    public string labelText;
    public string colourID;
    public string shapeID;
    public string iconID;

    /// <summary>
    /// All fields start empty rather than null, so a new label holds no text, colour, shape or
    /// icon.
    /// </summary>
    public SavedLabel()
    {
        labelText = "";
        colourID = "";
        shapeID = "";
        iconID = "";
    }
}
