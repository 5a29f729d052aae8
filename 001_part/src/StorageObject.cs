using UnityEngine;
[System.Serializable]
public class StorageObject
{
}
