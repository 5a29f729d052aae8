using UnityEngine;

public class StorageObjectVisualHandler : MonoBehaviour
{
    [SerializeField] private GameObject beforeFinishedAddingToLocation;
    [SerializeField] private GameObject afterFinishedAddingToLocation;

    // a visual that displays while the item is being moved into a location, but deactivates before the juicy bits
    public void SetVisual(bool beforeAddingToLocation)
    {
        beforeFinishedAddingToLocation.SetActive(beforeAddingToLocation);
        afterFinishedAddingToLocation.SetActive(!beforeAddingToLocation);
    }
}
