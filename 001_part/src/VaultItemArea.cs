/*
 * Reports whether an item lies under the vault's portal, including inactive children, and hands
 * out localized hints in order.
 */
using UnityEngine;

[System.Serializable]
public class VaultItemArea
{
    [SerializeField]
    Vault vault;

    [SerializeField]
    Portal portal;

    public UnityEngine.Localization.LocalizedString[] hints;

    int hintsRequested;

    public bool ItemIsInVault(ItemData itemData)
    {
        Item[] foundItems = portal.GetComponentsInChildren<Item>(true);
        foreach (Item item in foundItems)
        {
            if (item.itemData == itemData)
                return true;
        }

        return false;
    }

    public string GetNextHint()
    {
        // Once all hints are used the last repeats: with three hints, calls give hints 0, 1, 2,
        // then 2 again.
        if (hintsRequested > hints.Length - 1)
            return LocalizationHandler.GetLocalizedString(hints[hints.Length - 1]);

        string hint = LocalizationHandler.GetLocalizedString(hints[hintsRequested]);
        hintsRequested++;
        return hint;
    }
}
