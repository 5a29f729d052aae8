using UnityEngine;
public class ShelfItemData : PlantData
{
}
