/*
 * Item data for a letter: its ordered content blocks and its paper sprite.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/LetterItemData"))]
public class LetterItemData : ItemData
{
    public LetterContent[] letterContent;
    public Sprite paper;
}
