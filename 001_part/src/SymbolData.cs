/*
 * A symbol with a localized name and a sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/SymbolData"))]
public class SymbolData : ScriptableObject
{
    public LocalizedString symbolName;
    public Sprite sprite;
}
