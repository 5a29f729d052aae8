using UnityEngine;

/// <summary>
/// Class created to track what items are in the scene at any given time
/// Stored in a list under PlayerData, which can be saved and loaded.
/// </summary>
[System.Serializable]
public class SavedItem : System.IEquatable<SavedItem>
{
    public string ID;
    /// <summary>
    /// Positions are stored as MyVec2, not Vector2, because these objects are written to the save
    /// file.
    /// </summary>
    public MyVec2 localPos;
    public MyVec2 prevLocalPos;
    public string locationID;
    public string prevLocationID;
    public SavedLabel label;
    public bool identified;
    /// <summary>
    /// Set once the player has seen the item in the light; only found items are restored in the
    /// shop.
    /// </summary>
    public bool found;

    public SavedItem(string ID)
    {
        this.ID = ID;
        localPos = new MyVec2(0, 0);
        label = new SavedLabel();
    }
    public void SetLocalPos(Vector2 pos)
    {
        localPos = new MyVec2(pos.x, pos.y);
    }
    public void SetPrevLocalPos(Vector2 pos)
    {
        prevLocalPos = new MyVec2(pos.x, pos.y);
    }

    /// <summary>
    /// Two items are equal when their IDs match, whatever their position, location or label.
    /// </summary>
    public bool Equals(SavedItem other)
    {
        return this.ID == other.ID;
    }
}
