using UnityEngine;

/// <summary>
/// An older clue card: its front picture and text, and its back.
/// </summary>
[CreateAssetMenu(menuName = ("Data/ClueData"))]
public class ClueData : ItemData
{
    public Sprite image_Front;
    public Sprite image_Back;
    public string phrase_clueText;
}
