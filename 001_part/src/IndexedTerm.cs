/*
 * Wraps one localized term. BookIndex keys these assets by the term's string table key.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/Indexed Term"))]
public class IndexedTerm : ScriptableObject
{
    public LocalizedString term;
}
