using UnityEngine;

/// <summary>
/// A fixed ID set on an object in the scene, under which its state is saved.
/// </summary>
public class UniqueID : MonoBehaviour
{
    [SerializeField] private string id;

    public string ID => id;
}
