using UnityEngine;

/// <summary>
/// The visual object an item shows while in one kind of storage.
/// </summary>
[System.Serializable]
public class StorageObject
{
    public StorageType storageType;
    public GameObject obj;
}
