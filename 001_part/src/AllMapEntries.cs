using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every location of the older grid map. A cell is named by its column letter and 1-based row, e.g.
/// (2, 4) is "C5"; columns past Z go on AA, AB, ...
/// </summary>
[CreateAssetMenu(menuName = ("Data/AllMapEntries"))]
public class AllMapEntries : ScriptableObject
{
    public MapEntry[] mapEntries;

    private readonly Dictionary<string, MapEntry> blankEntries = new Dictionary<string, MapEntry>();

    /// <summary>
    /// Null when no location has that grid ref.
    /// </summary>
    public MapEntry GetMapEntry(string gridRef)
    {
        for (int i = 0; i < mapEntries.Length; i++)
        {
            if (mapEntries[i].gridRef == gridRef) return mapEntries[i];
        }
        return null;
    }

    /// <summary>
    /// A cell without an authored location is plain ground: an entry with only its grid ref, whose
    /// event shows a random flavour text.
    /// </summary>
    public MapEntry GetMapEntry(Vector2Int gridPos)
    {
        string gridRef = ColumnName(gridPos.x) + (gridPos.y + 1);
        MapEntry mapEntry = GetMapEntry(gridRef);
        if (mapEntry == null && !blankEntries.TryGetValue(gridRef, out mapEntry))
        {
            mapEntry = CreateInstance<MapEntry>();
            mapEntry.gridRef = gridRef;
            blankEntries.Add(gridRef, mapEntry);
        }
        return mapEntry;
    }

    private static string ColumnName(int x)
    {
        string name = "";
        for (x++; x > 0; x = (x - 1) / 26)
        {
            name = (char)('A' + (x - 1) % 26) + name;
        }
        return name;
    }
}
