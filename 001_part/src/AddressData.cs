/*
 * One address entry: a localized name for a person or business, localized address lines, and a
 * flag saying whether it is a business.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/AddressData"))]
public class AddressData : ScriptableObject
{
    public bool isBusiness;
    public LocalizedString nameOfPersonOrBusiness;
    public LocalizedString[] addressLines;
}
