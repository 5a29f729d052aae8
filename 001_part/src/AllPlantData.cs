using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every plant (elixirs and shelf items included) and the elixirs the lab can brew.
/// </summary>
[CreateAssetMenu(menuName = ("Data/AllPlantData"))]
public class AllPlantData : ScriptableObject
{
    public PlantData[] plants;
    public List<ElixirData> elixirs;

    /// <summary>
    /// Null when no plant has that ID.
    /// </summary>
    public PlantData GetPlantByID(int plantID)
    {
        for (int i = 0; i < plants.Length; i++)
        {
            if (plants[i].plantID == plantID) return plants[i];
        }
        return null;
    }
}
