using UnityEngine;

/// <summary>
/// An older desk letter: its text phrase, paper and sketch; Bryer's clues use their own template.
/// </summary>
[CreateAssetMenu(menuName = ("Data/LetterData"))]
public class LetterData : ItemData
{
    public string phrase_letterText;
    public Sprite paper;
    public bool isBryersClue;
}
