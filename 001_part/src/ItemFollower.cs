using UnityEngine;

/// <summary>
/// Keeps this object at the target position plus a fixed world offset every frame.
/// </summary>
public class ItemFollower : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        transform.position = target.position + offset;
    }
}
