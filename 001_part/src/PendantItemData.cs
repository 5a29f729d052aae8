/*
 * Item data for a pendant, with a requiresStringKnot flag that defaults to true.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/PendantItemData"))]
public class PendantItemData : ItemData
{
    public bool requiresStringKnot = true;
}
