using System.Collections.Generic;
using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// The older phrase translations kept in an asset, every locale together.
/// </summary>
[CreateAssetMenu(menuName = ("Data/TranslationData"))]
public class TranslationData : ScriptableObject
{
    public List<Translation> translations = new List<Translation>();
}
