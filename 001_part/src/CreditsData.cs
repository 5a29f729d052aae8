/*
 * Lists credit roles. Each role pairs a localized role title and an image with the plain-text
 * names listed under it.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenuAttribute(menuName = ("Data/CreditsData"))]
public class CreditsData : ScriptableObject
{
    public CreditRole[] credits;

}

[System.Serializable]
public class CreditRole
{
    public LocalizedString role;
    public Sprite image;
    public string[] names;
}
