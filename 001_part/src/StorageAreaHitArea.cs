using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Links a hit area to its StorageArea and holds no behaviour.
/// </summary>
public class StorageAreaHitArea : MonoBehaviour
{
    public StorageArea storageArea;
}
