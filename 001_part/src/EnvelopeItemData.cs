/*
 * Item data for an envelope, linking the letter it holds and its style.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/EnvelopeItemData"))]
public class EnvelopeItemData : ItemData
{
    public LetterItemData letterData;
    public EnvelopeStyleData envelopeStyle;
}
