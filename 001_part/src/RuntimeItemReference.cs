/*
 * Concrete RuntimeReference for Item, which can be created as an asset from the RuntimeSO menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("RuntimeSO/ItemReference"))]
public class RuntimeItemReference : RuntimeReference<Item>
{
}
