/*
 * Each frame, this object takes the target's height expressed in its parent's local space, keeping
 * its own local x and z.
 */
using UnityEngine;

public class VerticalPositionFollower : MonoBehaviour
{
    [SerializeField] private Transform target;

    private void Update()
    {
        Vector3 pos = transform.localPosition;
        pos.y = transform.parent.InverseTransformPoint(target.position).y;
        transform.localPosition = pos;
    }
}
