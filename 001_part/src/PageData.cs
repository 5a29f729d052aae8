using UnityEngine;

/// <summary>
/// An older desk item that is a plant book page; collecting it adds that plant's page.
/// </summary>
[CreateAssetMenu(menuName = ("Data/PageData"))]
public class PageData : ItemData
{
    public PlantData plantData;
}
