using UnityEngine;

/// <summary>
/// An object kept on the plant shelves that is not a plant; it is not counted among the plants to
/// identify.
/// </summary>
[CreateAssetMenu(menuName = ("Data/ShelfItemData"))]
public class ShelfItemData : PlantData
{
}
