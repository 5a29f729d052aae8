using UnityEngine;

/// <summary>
/// An older filler visit that may come on any day; it is left out when old saves are upgraded.
/// </summary>
[CreateAssetMenu(menuName = ("Data/RandomVisitData"))]
public class RandomVisitData : VisitData
{
}
