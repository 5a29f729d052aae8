using UnityEngine;

/// <summary>
/// What a new game starts with: item book pages, and for the older shop plants, plant book pages
/// and desk items.
/// </summary>
[CreateAssetMenu(menuName = ("Data/StartingData"))]
public class StartingData : ScriptableObject
{
    public ItemData[] itemBookPagesOwned;

    public PlantData[] startingPlants;
    public PlantData[] startingPages;
    public ItemData[] startingItems;
}
