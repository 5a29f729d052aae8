using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plant brewed in the lab from three plants of its recipe.
/// </summary>
[CreateAssetMenu(menuName = ("Data/ElixirData"))]
public class ElixirData : PlantData
{
    public PlantData[] recipe;
    /// <summary>
    /// When set, brewing it marks the three ingredients identified too.
    /// </summary>
    public bool plantsShouldBeConsideredIdentified;

    /// <summary>
    /// True when the three plants are the recipe's plants in any order.
    /// </summary>
    public bool RecipeIsCorrect(PlantData a, PlantData b, PlantData c)
    {
        if (recipe == null || recipe.Length != 3) return false;
        List<PlantData> remaining = new List<PlantData>(recipe);
        return remaining.Remove(a) && remaining.Remove(b) && remaining.Remove(c);
    }
}
