using UnityEngine;

/// <summary>A component for an object that can remember its position after it is disabled and then enabled again.</summary>
public class PositionSaver : MonoBehaviour
{
    /// <summary>The object's unique ID. Retrieved from UniqueID on the same gameobject.</summary>
    public string ID => uniqueID.ID;
    public UniqueID uniqueID;

    private void Awake()
    {
        // Only x and y are restored; z keeps its scene value, and an object with no saved entry
        // keeps its scene position.
        SavedPosition p = PlayerData.currentSave.GetSavedPosition(ID);
        if (p != null)
        {
            transform.localPosition = new Vector3(p.localPos.x, p.localPos.y, transform.localPosition.z);
        }
    }
    public void SavePosition()
    {
        PlayerData.currentSave.SavePosition(ID, transform.localPosition);
    }
}
