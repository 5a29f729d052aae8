using System.Collections.Generic;

/// <summary>
/// The rewards of a chosen older event option not yet collected, kept in the save by ID (triggers
/// by name) so they survive a reload.
/// </summary>
[System.Serializable]
public class PendingRewards
{
    public List<int> plantIDs = new List<int>();
    public List<int> pageIDs = new List<int>();
    public List<int> deskItemIDs = new List<int>();
    public List<string> triggersToSet = new List<string>();
    public bool unlockLab;
}
