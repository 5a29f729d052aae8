/*
 * Letter content block of localized text, tagged with a text type.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/LetterContent/Text"))]
public class LetterText : LetterContent
{
    public LetterTextType textType;
    public LocalizedString text;

}
