/*
 * Component with empty Start and Update; it adds no behaviour of its own.
 */
using UnityEngine;

public class LabelPosMarker : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
