/*
 * Groups address assets into four category arrays and exposes them as one combined list, in the
 * order people, inns, bookshops, butchers.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/AddressBookData"))]
public class AddressBookData : ScriptableObject
{
    public AddressData[] addresses_People;
    public AddressData[] addresses_Inns;
    public AddressData[] addresses_Bookshops;
    public AddressData[] addresses_Butchers;

    private List<AddressData> addresses;
    public List<AddressData> Addresses
    {
        get
        {
            // The combined list is built on first access and then cached, so later changes to the
            // four arrays do not show up in it. AddRange throws if any of the arrays is null.
            if (addresses == null)
            {
                addresses = new List<AddressData>();
                addresses.AddRange(addresses_People);
                addresses.AddRange(addresses_Inns);
                addresses.AddRange(addresses_Bookshops);
                addresses.AddRange(addresses_Butchers);
            }
            return addresses;
        }
    }
}
