using System.Collections.Generic;

/// <summary>
/// Compares saved plants by plant ID alone, so a save's plant list can be asked whether it holds a
/// plant.
/// </summary>
public class PlantIDComparer : IEqualityComparer<SavedPlant>
{
    public bool Equals(SavedPlant x, SavedPlant y)
    {
        return x.ID == y.ID;
    }

    public int GetHashCode(SavedPlant obj)
    {
        return obj.ID;
    }
}
